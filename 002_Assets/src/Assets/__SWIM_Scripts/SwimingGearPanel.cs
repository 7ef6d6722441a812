/*
 * Counts SwimGearIcon.OpenIconEvent calls. When the count reaches Itemcount, it unlocks MyDoor and
 * raises MessageEvent with MyMessage, but only once per PlayerPrefs key equal to this object's
 * name.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwimingGearPanel : MonoBehaviour 
{
    int openedItem = 0;

    public int Itemcount;
    public ExitDoor MyDoor;

    public string MyMessage;

    

    public static event UnityAction<string> MessageEvent; 

	void Awake()
    {
        
    }

    void OnEnable()
    {
        SwimGearIcon.OpenIconEvent += SwimGearIconOnOpenIconEvent;
    }

    void OnDisable()
    {
        SwimGearIcon.OpenIconEvent -= SwimGearIconOnOpenIconEvent;
    }

    void SwimGearIconOnOpenIconEvent()
    {        
        // The pre-increment compares the new count, and only an exact match acts. With Itemcount
        // 3, the third event unlocks the door and later ones do nothing.
        if (++openedItem == Itemcount)
        {
            // show message if these item not opened
            if (!PlayerPrefs.HasKey(name))
            {
                if(MessageEvent != null) MessageEvent.Invoke(MyMessage);
                PlayerPrefs.SetInt(name, 1);
            }

            MyDoor.UNLOCKED = true;            
        }
    }
}
