/*
 * On click, broadcasts the Sound chosen in the inspector through the static TestSoundEvent when it
 * has subscribers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestSound : ButtonClickScript
{
    public static event UnityAction<_SoundNames> TestSoundEvent;

    public _SoundNames Sound; 


    public override void Click()
    {

        if (TestSoundEvent != null)
            TestSoundEvent(Sound);

    }
}
