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

    void OpenItemWithEventOnOpenEvent(bool onoff, bool fast, string name)
    {
        if (name == "Box1CrewBath"|| name=="Bin"||name == "Bag")
            return;

        GetComponent<ExitDoor>().UNLOCKED = true;
        if(!fast)
        GetComponent<ExitDoor>().SimpleUnlockSound();

    }

   
}
