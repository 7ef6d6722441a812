/*
 * A code-locked item that can open and close. On start it restores its unlocked and opened state
 * from PlayerPrefs keys built from the room name and the object name. A click on a locked item
 * sends Panel-RequesterCode the expected code and the name of the ReturnRezult callback, and sets
 * CameraMoveButton.Coding while the panel is open. A correct result persists the unlock, plays
 * sound, reveals the inside object and opens the item after UnlockDelay. Each open or close toggle
 * is saved and passed to YangerItem through OlderItemOnOff.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class CodingItem : MonoBehaviour
{
    public static UnityAction<bool> CodinKeyOnEvent;

    public string MyCode;
    public GameObject CodeIcon;

    string _myName;

    bool unlocked;
    bool opened;

    public AnimationClip OpenAnimation;
    public AnimationClip CloseAnimation;

    public AudioSource MyOpenSound;
    public float OpenSoundDelay;

    public float UnlockDelay;
    public AudioSource MyUnlockSound;
    public AudioSource LockedSound;
    public GameObject MyInsideObject;
    public GameObject YangerItem;

    Animation _myAnim;

    public ItemnameRegisration _ItemnameRegisration;
    public _ItemNames RegiseredName;

    void Start()
    {
        if (transform.tag != Tags.Code)
        {
            transform.tag = Tags.Code;
        }
        // The prefix for this item's PlayerPrefs keys. In scene Deck an object Safe gives
        // YachtDeckSafe, then YachtDeckSafeuncoded and YachtDeckSafeopened.
        _myName = Controls.RoomName + name;
        _myAnim = GetComponent<Animation>();
        print(_myName);
        // The stored status needs _myName and _myAnim, so it is checked only after both are set.
        ChechMyStatus();
    }

    public void ReturnRezult(bool b)
    {
        // Clears the flag that OnClick1 set when it opened the code panel, whether the code was
        // right or wrong.
        CameraMoveButton.Coding = false;

        if (!b)
        {
            WrongCode();
        } 
        else
        {
            Uncoded();
        }
    }

    void WrongCode()
    {
        if (LockedSound != null)
            LockedSound.Play();
    }

    void Uncoded()
    {
        unlocked = true;

        if (_ItemnameRegisration != null )
        {
            _ItemnameRegisration.RegistrateName(RegiseredName, unlocked);
        }

        SetUnlockPrefs(true);
        if(MyUnlockSound != null )
        MyUnlockSound.Play();
        if (MyInsideObject != null)
            MyInsideObject.SetActive(true);
        // The open animation waits UnlockDelay seconds so the unlock sound and the reveal come
        // first.
        Invoke("OpenMe", UnlockDelay);

        if (CodeIcon != null)
        {
          // Entering the code consumes the item shown by CodeIcon, so StaticData marks it used.
          _ItemNames itemName =  CodeIcon.GetComponent<CheckMenuPrefs>().MyName;
            StaticData.SetUsed(itemName);
        }


    }

    /// <summary>
    /// The hashtable carries the reply target, the callback method name and the expected code. An
    /// unlocked item skips the panel and toggles open or closed directly.
    /// </summary>
    void OnClick1()
    {
        if (!unlocked)
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("Go", gameObject);
            hashtable.Add("Func", "ReturnRezult");
            hashtable.Add("Code", MyCode);

            GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable);
            CameraMoveButton.Coding = true;
            return;
        }
        OpenMe();
    }

    void SendMessageToYanger(bool ONOFF)
    {
        if (YangerItem != null)
            YangerItem.SendMessage("OlderItemOnOff",opened);
    }

    void ChechMyStatus()
    {
        string unlokedPref = _myName + "uncoded";
        string openPref = _myName + "opened";

        if(PlayerPrefs.HasKey(unlokedPref))
        {
            unlocked = true;
            if (_ItemnameRegisration != null)
            {
                _ItemnameRegisration.RegistrateName(RegiseredName, unlocked);
            }
            if (PlayerPrefs.HasKey(openPref))
            {
                int onOff = PlayerPrefs.GetInt(openPref);
                // A stored 1 means the item was left open; 0 leaves it closed.
                if (onOff == 1)
                {
                    opened = true;
                    SendMessageToYanger(opened);
                    if (MyInsideObject != null)
                    {
                        _ItemNames itemName = MyInsideObject.GetComponent<TakeItem>().MyName;
                            // The inside item is shown again only if it has been neither used nor
                            // taken into use.
                            if(!StaticData.CheckItemUsed(itemName)&&!StaticData.CheckItemInUse(itemName))
                            {
                                MyInsideObject.SetActive(true);
                            }
                        
                    }
                    SetOpenPrefs(opened);

                    _myAnim.AddClip(OpenAnimation, "open");
                    // A very high speed makes the open clip reach its end pose almost at once, so
                    // the item loads already open.
                    _myAnim["open"].speed = 10000;
                    _myAnim.Play("open");
                }
            }
        }
        
    }

    void OpenMe()
    {
        // Clicks that arrive while a clip is still playing are ignored, so the saved state cannot
        // get out of step with the animation.
        if (!_myAnim.isPlaying)
        {
            if (opened)
            {
                opened = false;
                SetOpenPrefs(opened);

                _myAnim.AddClip(CloseAnimation, "close");
                _myAnim.Play("close");
            }
            else
            {
                opened = true;
                SetOpenPrefs(opened);

                _myAnim.AddClip(OpenAnimation, "open");
                _myAnim.Play("open");
            }
            if (MyOpenSound != null)
                MyOpenSound.PlayDelayed(OpenSoundDelay);

        // YangerItem is told the new state after every toggle.
        SendMessageToYanger(opened);
        }
    }

    void SetOpenPrefs(bool ONOFF)
    {
        string openPref = _myName + "opened";

        // The bool is stored as 1 for open and 0 for closed, the values ChechMyStatus reads.
        int onOff = 0;
        if (ONOFF)
            onOff = 1;

       PlayerPrefs.SetInt(openPref, onOff);
    }

    void SetUnlockPrefs(bool ONOFF)
    {
        string unlockPref = _myName + "uncoded";
        int onOff = 0;
        if (ONOFF)
            onOff = 1;

        PlayerPrefs.SetInt(unlockPref, onOff);
    }

}
