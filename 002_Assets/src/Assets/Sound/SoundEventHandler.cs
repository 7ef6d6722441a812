/*
 * Plays this object's AudioSource whenever any of several static sound events fires with a name
 * equal to SoundName. It subscribes to all of them in OnEnable and unsubscribes in OnDisable, so
 * disabled handlers stay silent.
 */
using UnityEngine;

public class SoundEventHandler : MonoBehaviour {

    AudioSource audioSource;
    public _SoundNames SoundName;
   
    void Awake()
    {
      
        audioSource = GetComponent<AudioSource>();
        // The blanck value marks a handler with no sound assigned, which is only logged.
        if (SoundName == _SoundNames.blanck)
        {
            print(SoundName + transform.name + " !!!!!!!!!!");
    }
    }
	
	void OnEnable ()
    {
        OpenItem.SoundEvent += Play;
        ExitDoor.SoundEvent += Play;
        TakeItem.SoundEvent += Play;
        SoundEventer.SoundEvent += Play;
       CodingButtonsMainScript.SoundEvent += Play;
       JetSki.Sound += Play;
       TestSound.TestSoundEvent += Play;
    }
	
	void OnDisable ()
    {
        OpenItem.SoundEvent -= Play;
        ExitDoor.SoundEvent -= Play;
        TakeItem.SoundEvent -= Play;
        SoundEventer.SoundEvent -= Play;
       CodingButtonsMainScript.SoundEvent -= Play;
        JetSki.Sound -= Play;
        TestSound.TestSoundEvent -= Play;
    }

    /// <summary>
    /// Every subscribed handler receives every broadcast and filters it by name, so several objects
    /// sharing one name all play.
    /// </summary>
    void Play(_SoundNames sname)
    {
        if(sname == SoundName)
        {
            audioSource.Play();
        }
    }
}
