using UnityEngine;

public class FlipItem : MonoBehaviour
{	    

    [HideInInspector]
    public string MyName = "";	// this item full name  include name + RoomName (for id)    
    [HideInInspector]
    public bool ON = false;	// on off state

    bool OlderIemONOFF = false;         // for check if olderItem is open 

    public AnimationClip OpenAnimation; 		// animation open
    public AnimationClip CloseAnimation;		// animation close

    public AudioSource MySound;                           // do not play, uses delayed for sound 
    public float SoundDelay;                              // sounds delay

    [HideInInspector]
    public Animation MyAnim;

    void Start()
    {
        MyAnim = GetComponent<Animation>();
        MyName = name + Controls.RoomName;
        CheckMyStatus();
    }
    void CheckMyStatus()
    {
        if (!PlayerPrefs.HasKey(MyName)) return;
        int o = PlayerPrefs.GetInt(MyName);
        if (o == 1)
        {
            ON = true;
            SetPrefs(ON);
            MyAnim.AddClip(OpenAnimation, "open");
            MyAnim["open"].speed = 10000;
            MyAnim.Play("open");
        }
    }
    public void SetPrefs(bool ONOFF)        //save prefs
    {
        int o = 0;
        if (ONOFF) o = 1;
        PlayerPrefs.SetInt(MyName, o);
    }

    // Play animation close open
    public void AnimationPlay(bool ONOFF)
    {
        
        if (!MyAnim.isPlaying && !OlderIemONOFF)
        {
            if (ONOFF)        // if Item on, close animation and chagne status and save
            {
                ON = false;
                SetPrefs(ON);
                MyAnim.AddClip(CloseAnimation, "close");
                MyAnim.Play("close");
            }
            else              // if Item off, open animation and chagne status and save
            {
                ON = true;
                SetPrefs(ON);
                MyAnim.AddClip(OpenAnimation, "open");
                MyAnim.Play("open");
            }

            // sound make
            if (MySound != null)
            {
                MySound.PlayDelayed(SoundDelay);
            }
        }
    }
    // Use with SendMessage method from OlderItem
    void OlderItemOnOff( bool OnOff)
    {
        OlderIemONOFF = OnOff;
    }

    void OnClick1()
    {
        if (ON) AnimationPlay(true);        //close Item
        else AnimationPlay(false);			//Open Item
    }
}
