/*
 * Shows or hides Plane when the object named Light_Switch raises
 * OpenItemRotateWithEvent.OpenEvent. At Awake, it disables PlaneInExit's collider if a saved
 * PlayerPrefs key for the locked bath door exists.
 */
using UnityEngine;

public class LightOnOffPanelControll : MonoBehaviour 
{
    public GameObject Plane;
    public GameObject PlaneInExit;

	// Use this for initialization
	void Awake () 
    {
        CheckPrefs();
	}
		
	void Start () 
    {
        
	}

    void OnEnable()
    {
        OpenItemRotateWithEvent.OpenEvent += OpenItemRotateWithEventOnOpenEvent;
    }

    void OnDisable()
    {
        OpenItemRotateWithEvent.OpenEvent -= OpenItemRotateWithEventOnOpenEvent;
    }

    /// <summary>
    /// onoff is the argument the switch's AnimationPlay received, where true means rotate to
    /// closed. So the panel is active while the switch heads to its closed rotation.
    /// </summary>
    void OpenItemRotateWithEventOnOpenEvent(bool onoff, bool fast, string senderName)
    {
        if (senderName != "Light_Switch") return;

        Plane.SetActive(onoff);
    }

    void CheckPrefs()
    {
        string s = "DoorToBathSuiteRoomYachtSuiteLOCK";

        print("lignt panel " + s);

        // Only the presence of the key matters, not its stored value.
        if (PlayerPrefs.HasKey(s))
        {
            PlaneInExit.GetComponent<Collider>().enabled = false;
        }
        else
        {
            print("no prefs");
        }   
    }
}
