/*
 * Slides an OpenItem along one local axis between its starting local position and an offset open
 * position. InitStartData runs from Awake. It tags the object Locked, builds MyName, fills
 * defaults and computes both positions. AnimationPlay picks a target, saves state, sends the open
 * state through SendMessageToYanger and schedules a sound. Update eases toward the target every
 * frame.
 */
using UnityEngine;

public class OpenItemMove : OpenItem 
{
	private Transform _transform;

	public bool XMove;
	public bool YMove;
	public bool ZMove;

	public float moveDelta;
	public float duration;
	public bool move;

	private Vector3 ClosePosition;
	private Vector3 OpenPosition;
	private Vector3 TargetPosition;
	private float startTime;
	private float delta;

	void Awake()
	{
		InitStartData ();
	}

    public override void InitStartData ()
	{
		if (transform != null) 
		{
			_transform = transform;
		} 
		else 
		{
			print (gameObject.name);
		}

        if (_transform.tag != Tags.Locked) _transform.tag = Tags.Locked;

		MyName = _transform.name + Controls.RoomName;
		// Zero in the inspector means unset: duration falls back to 1 second and moveDelta to 0.5
		// units.
		duration = (duration != 0) ? duration : 1f;		        

		if (!XMove && !YMove && !ZMove)
		{
			print("!!!!!!! set move axis for " + _transform.name + " !!!!!!");
		}

		moveDelta = (moveDelta != 0) ? moveDelta : .5f;
		ClosePosition = _transform.localPosition;
		OpenPosition = _transform.localPosition;

		Vector3 offset = Vector3.zero;

		// Only the first flagged axis counts. With none set, the offset stays zero and open equals
		// closed.
		if (XMove)
		{
			offset = new Vector3(moveDelta, 0, 0);
		}
		else if (YMove)
		{
			offset = new Vector3(0, moveDelta, 0);
		}
		else if (ZMove)
		{
			offset = new Vector3(0, 0, moveDelta);
		}

		// Rotating by localRotation makes the offset follow the object's own axes. For example, an
		// object turned 90 degrees about Y with XMove and moveDelta 0.5 opens 0.5 toward the
		// parent's -Z.
		offset = _transform.localRotation * offset;
		OpenPosition += offset;
	}

	public override void AnimationPlay (bool onoff, bool fastopen = false)
	{
        // Fast open ignores onoff and jumps to the open position, with no prefs, message or sound.
        if (fastopen)
        {
            _transform.localPosition = OpenPosition;
            ON = true;
        }        
        else
        {
            move = true;
            // onoff true means move to closed. ON stores the resulting open state, the inverse of
            // onoff.
            TargetPosition = onoff ? ClosePosition : OpenPosition;
            ON = !onoff;
            SetPrefs(ON);

            SendMessageToYanger(ON);

            if (myOpenSound != _SoundNames.none)            // item does not have open sound - do not make noise
            {
                Invoke("InvokeOpenSound", OpenSoundDelay);
            }
            delta = 0f;
        }	

		if (_ItemnameRegisration != null) 
		{
			_ItemnameRegisration.RegistrateName (RegiseredName, ON);
		}
	}

	void Update()
	{
		if (move)
		{
			// delta is also the Lerp factor from the current position, so the motion eases out.
			// With duration 1 at 60 frames per second it starts near 0.017 and reaches 1 after one
			// second. From then on, Lerp lands exactly and the 0.005 test stops the move.
			delta += Time.deltaTime / duration;
			_transform.localPosition = Vector3.Lerp(_transform.localPosition, TargetPosition, delta);
			if (Vector3.Distance(_transform.localPosition, TargetPosition) < 0.005f) 
			{ 
				move = false;
				_transform.localPosition = TargetPosition;
			}		
		}
	}    
}
