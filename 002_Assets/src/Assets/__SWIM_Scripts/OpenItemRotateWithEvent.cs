/*
 * Extends OpenItemRotate with a static OpenEvent that carries onoff, the fast flag and the
 * object's name, and listeners filter it by that name. It fires right after a fast open, or
 * EventDelay seconds after a normal one.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenItemRotateWithEvent : OpenItemRotate
{
    public float EventDelay;

    bool _onoff;

    public static event UnityAction<bool, bool, string> OpenEvent;        // name to determine object what should play while this object opens, after opendelay

    public override void AnimationPlay(bool onoff, bool fastopen = false)
    {
        if (fastopen)
        {
            base.AnimationPlay(onoff, fastopen);            
            
            if (OpenEvent != null)
            {
                OpenEvent.Invoke(onoff, fastopen, transform.name);
            }
        }
        else
        {
            // The event is scheduled even when OlderIemONOFF blocked the rotation in the base
            // call. It reports _onoff as passed, not ON.
            _onoff = onoff;
            base.AnimationPlay(_onoff, false);
            Invoke("InvokeOpen", EventDelay);
        }

        if (_ItemnameRegisration != null)
        {
            _ItemnameRegisration.RegistrateName(RegiseredName, ON);
        }
    }
    void InvokeOpen()
    {
        if (OpenEvent != null)
        {
			OpenEvent.Invoke(_onoff, false, transform.name);
        }
    }
}
