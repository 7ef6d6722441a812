/*
 * Marks the ExitDoor on this object unlocked when either open-item event fires. Senders
 * Box1CrewBath, Bin and Bag are ignored, and the unlock sound plays unless the event is fast.
 */
using UnityEngine;

public class ExitDoorEventUnlocker : MonoBehaviour {

    void Awake()
    {
       
    }

    void Start()
    {
       
    }

    void OnEnable()
    {
        OpenItemWithEvent.OpenEvent += OpenItemWithEventOnOpenEvent;
        OpenItemMoveWithEvent.OpenItemEvent += OpenItemWithEventOnOpenEvent;

    }

    void OnDisable()
    {
        OpenItemWithEvent.OpenEvent -= OpenItemWithEventOnOpenEvent;
        OpenItemMoveWithEvent.OpenItemEvent -= OpenItemWithEventOnOpenEvent;
    }

    void OpenItemWithEventOnOpenEvent(bool onoff, bool fast, string senderName)
    {
        if (senderName == "Box1CrewBath"|| senderName=="Bin"||senderName == "Bag")
            return;

        GetComponent<ExitDoor>().UNLOCKED = true;
        // A fast open, presumably a restore, gets no unlock sound.
        if(!fast)
        GetComponent<ExitDoor>().SimpleUnlockSound();

    }

   
}
