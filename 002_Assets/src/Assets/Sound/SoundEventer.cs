using UnityEngine;

public class SoundEventer : MonoBehaviour {

    public _SoundNames MySoundName;
    public static event UnityEngine.Events.UnityAction<_SoundNames> SoundEvent;
    
    public void CreateSoundEvent()
    {
        if (SoundEvent != null)
        {
            SoundEvent(MySoundName);
        }
    }
 }
