/*
 * Wraps OpenItem's AnimationPlay with a static OpenEvent and ignores calls while MyAnim is still
 * playing.
 */
using UnityEngine;

public class OpenItemWithEvent : OpenItem
{
	// delegate f object with exact name
	public delegate void MyDell(bool onoff, bool fast, string name);
	public static event MyDell OpenEvent;
	
	public float EventDelay;
	
	private bool _onoff;
	
    public override void AnimationPlay (bool onoff, bool fastopen )
	{
        if (!MyAnim.isPlaying)
        {		
    		base.AnimationPlay (onoff, fastopen);
    		
    		_onoff = onoff;
    
    		if (fastopen) 
    		{
    			if (OpenEvent != null) OpenEvent.Invoke(_onoff, true, transform.name);
    		} 
    		else 
    		{
    			// Event reads _onoff only when it fires, so it reports the latest accepted call.
    			// The fast path instead reports at once with its fast flag true.
    			Invoke("Event", EventDelay);
    		}	
        }
		
	}
	
	void Event()
	{
		if (OpenEvent != null) OpenEvent.Invoke(_onoff, false, transform.name);
	}
}
