/*
 * Broadcasts MySoundName to the static SoundEvent when CreateSoundEvent is called, and does
 * nothing if no handler is subscribed.
 */
using UnityEngine;
using UnityEngine.Events;

public class SoundEventer : MonoBehaviour {

    public _SoundNames MySoundName;
    public static event UnityAction<_SoundNames> SoundEvent;
    
    public void CreateSoundEvent()
    {
        if (SoundEvent != null)
        {
            SoundEvent(MySoundName);
        }
    }
 }
