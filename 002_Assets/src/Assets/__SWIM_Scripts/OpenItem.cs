using UnityEngine;
using UnityEngine.Events;

public class OpenItem : MonoBehaviour
{
    protected string MyName = "";     	// this item full name  include name + RoomName (for id)    
    [HideInInspector]
    public bool ON = false;      // on off state
    public bool UNLOCKED = false;   // if item locked    
    public AnimationClip OpenAnimation; 		// animation open
    public AnimationClip CloseAnimation;		// animation close    

    public float OpenSoundDelay;          // for open sound delay
    public float UnlockDelay;             // plays if flipping item dont have a lock
    public bool ImmediatelyUnlock = true; // Answer question: Plays open animation immediately when unlock door? if false use EventDelay    

    public _SoundNames myOpenSound;       // item open sound specific for each object
    public _SoundNames myUnlockSound;     // item unlock sound specific for each object
    public _SoundNames lockedSound;       // item lock sound specific for each object

    public GameObject MyInsideItem;       // gameobject inside this item

    public GameObject YangerItem;         // younger item gameobject becomes active after successful open
    public bool UnlockFloor;              // enables hidden floor
    public int UnlockingFloor;
    public ItemnameRegisration _ItemnameRegisration;    // Registrate item name in static class to make room for using slot icon  
    public _ItemNames RegiseredName;                    // This item name
    [HideInInspector]
    public Animation MyAnim;


    public static event UnityAction<_SoundNames> SoundEvent;

    void Start()
    {        
        if (transform.tag != Tags.Locked) transform.tag = Tags.Locked;
        
        InitStartData();
        CheckMyLockStatus();
        if (UNLOCKED)
        {
            CheckMyStatus();
        }
    }        

    public virtual void InitStartData()
    {       
        MyName = transform.name + Controls.RoomName;
        MyAnim = GetComponent<Animation>();        
    }

    public bool GetOnOffStatus()
    {
        return ON;
    }
        
    protected void CheckMyLockStatus()
    {
        string s = MyName + "LOCK";
        if (PlayerPrefs.HasKey(s)) UNLOCKED = true;      // UNLOCKED true if preference with variable "moname+ "LOCK" exists
    }
	
	protected void CheckMyStatus()
    {
        // if pref with this item exists
        if (PlayerPrefs.HasKey(MyName)) 
        {
            int o = PlayerPrefs.GetInt(MyName);  
			
			// if this item opened previously
			if (o == 1) 
            {
                ON = true;
                SendMessageToYanger(ON);

                // if item has item inside it
                if (MyInsideItem != null)
                {
                    TakeItem t = MyInsideItem.GetComponent<TakeItem>();
                    _ItemNames iName = t.MyName;

                    // if item has additional object which should be deactivated
                    if (t.DisapearingAfterObject != null)
                    {
                        foreach (GameObject oThing in t.DisapearingAfterObject)
                        {
                            oThing.SetActive(false);
                        }
                    }

                    //if inside item not used and not in use  - keep it active
                    if (!(StaticData.CheckItemUsed(iName) || StaticData.CheckItemInUse(iName)))
                    {
                        MyInsideItem.SetActive(true);
                    }
                }  
				
				// animate item open
                SetPrefs(ON);
                AnimationPlay(false, true);               
            }
        }
    }

    // send message to youngeritem
    protected void SendMessageToYanger(bool ONOFF)
    {
        if (YangerItem != null)
        {
            YangerItem.SendMessage("OlderItemOnOff", ONOFF);
        }
    }
    
    protected void SetPrefs(bool ONOFF)        //save prefs
    {
        int o = 0;
        if (ONOFF) o = 1;
        PlayerPrefs.SetInt(MyName, o);
    }

    // Handling open close animation
    public virtual void AnimationPlay(bool onoff, bool fastopen = false) // onoff true close false open   
    {

        if (!MyAnim.isPlaying)
        {
            if (onoff)        // if Item on, close animation and chagne status and save
            {                
                ON = false;
                SetPrefs(ON);

                if (CloseAnimation != null)
                {
                    MyAnim.AddClip(CloseAnimation, "close");
                    MyAnim.Play("close");
                }
            }
            else              // if Item off, play animation open, change status and save 
            {
                // to play sound correct:
                // open curtain - play simple pop sound
                // open curtain with hidden floor - play curtain open sound
                if (UnlockFloor)
                {
                    StaticData.SetEnabledFloor(UnlockingFloor);
                }
                
                ON = true;
                SetPrefs(ON);
                
                MyAnim.AddClip(OpenAnimation, "open");

                MyAnim["open"].speed = fastopen ? 1000f : 1f;       // Open item fast if need, normal speed otherwise

                MyAnim.Play("open");
            }

            if (!fastopen)
            {
                SendMessageToYanger(ON);

                if (myOpenSound != _SoundNames.none)        // item does not have open sound - do not make noise
                {
                    Invoke("InvokeOpenSound", OpenSoundDelay);
                }
            }
            // Register item to use in slot icon
            if (_ItemnameRegisration != null)
            {
                _ItemnameRegisration.RegistrateName(RegiseredName, ON);
            }
        }
    }

    public void InvokeOpenSound()
    {
        if (SoundEvent != null)
        {
            SoundEvent.Invoke(myOpenSound);
        }
    }

    // delaying animation if item does not have lock
    protected void DelayAnim()                          
    {                
        AnimationPlay(false, false);
    }

    // taking lock from player inventory and 
    public void OnOpen(GameObject icon)
    {
        string s = MyName + "LOCK";                // key for lock unlock status

        PlayerPrefs.SetInt(s, 1);                  // PrefKey with this item saved with value LOCK = 1 - unlocked        

        _ItemNames itemName = icon.GetComponent<CheckMenuPrefs>().MyName;
		StaticData.SetUsed(itemName);

        if (myUnlockSound != _SoundNames.none)
        {
            if (SoundEvent != null)
            {
                SoundEvent.Invoke(myUnlockSound);
            }
        }

        UNLOCKED = true;                          // unlock item
        if (MyInsideItem != null)
        {
            MyInsideItem.SetActive(true);
        }

        if (ImmediatelyUnlock)               // if this is item for taking lock (plays immediately when unlocking should not happen only because this item doesnt have lock = do not use this option)
        {
            Invoke("DelayAnim", UnlockDelay);
        }        
    }

    public void OnClick1()
    {
        if (UNLOCKED)                           // if item has lock it should be opened for unlock sequence, play animation for item having/not having lock
        {                    
            AnimationPlay(ON);
        }
        else                                   // handling locked item 
        {            
            if (lockedSound != _SoundNames.none)
            {
                if (SoundEvent != null)
                {
                    SoundEvent.Invoke(lockedSound);
                }
            }
        }
    }   
}
