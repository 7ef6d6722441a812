/*
 * Adds a static OpenItemEvent to OpenItemMove, raised with the onoff argument and the object's
 * name. It fires at once on fast open, or EventDelay seconds later otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class OpenItemMoveWithEvent : OpenItemMove 
{
    public float EventDelay;

    private bool _onoff;

    public static event UnityAction<bool, bool, string> OpenItemEvent;

    public override void AnimationPlay(bool onoff, bool fastopen = false)
    {
        base.AnimationPlay(onoff, fastopen);

        if (fastopen)
        {
            if (OpenItemEvent != null)
            {
                OpenItemEvent.Invoke(onoff, fastopen, name);
            }
        }
        else
        {
            // _onoff holds the argument until InvokeEvent runs. A second call before the delay
            // passes overwrites it.
            _onoff = onoff;
            Invoke("InvokeEvent", EventDelay);
        }

        if (_ItemnameRegisration != null)
        {
            _ItemnameRegisration.RegistrateName(RegiseredName, ON);
        }
    }    

    void InvokeEvent()
    {
        if (OpenItemEvent != null)
        {
            OpenItemEvent.Invoke(_onoff, false, name);
        }
    }
}
