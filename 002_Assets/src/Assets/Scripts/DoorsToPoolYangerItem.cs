/*
 * Unlocks the ExitDoor on the same object and clears its older-item block. On the first call for
 * this object name it also clicks the door once and records that click in PlayerPrefs.
 */
using UnityEngine;

public class DoorsToPoolYangerItem : MonoBehaviour {

	void Awake () {
	
	}

    public void OlderItemOnOff(bool b)
    {
        string pref = transform.name;
        GetComponent<ExitDoor>().UNLOCKED = true;
        GetComponent<ExitDoor>().OlderItemOnOff(false);

        // The key is the object's name, so the automatic click happens only once across sessions.
        if (PlayerPrefs.HasKey(pref))
            return;

        GetComponent<ExitDoor>().OnClick1();
        PlayerPrefs.SetInt(pref, 1);
       
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {

    }

	void Update () {
	
	}
}
