/*
 * Rotates an OpenItem about one local axis between its starting local rotation and that rotation
 * turned by rotationAngle degrees. InitStartData runs from Awake. It tags the object Locked,
 * builds MyName, defaults speed and computes the closed and open rotations. AnimationPlay picks
 * the target, saves state, notifies via SendMessageToYanger and schedules a sound. Update turns
 * toward the target at speed degrees per second. OlderItemOnOff sets a flag that blocks normal
 * AnimationPlay while true.
 */
using UnityEngine;

public class OpenItemRotate : OpenItem
{
    public bool XRotate;       // need for determining what axis need rotate object.
    public bool YRotate;
    public bool ZRotate;
    public float rotationAngle;

    public float speed;                        // object rotation speed
    public bool rotate;                        //togle on rotate

    /// <summary>
    /// While true, a non-fast AnimationPlay leaves rotation, ON and prefs unchanged but still
    /// registers the name.
    /// </summary>
    protected bool OlderIemONOFF = false;

    protected Vector3 currentRotateVector = Vector3.zero;    // Rotation axis vector
    protected Quaternion ClosedRotation;
    protected Quaternion OpenRotation;
    protected Quaternion TargetRotation;
    protected Transform _transform;

    void Awake()
    {
        InitStartData();
    }

    public override void InitStartData()
    {
        _transform = transform;

        if (_transform.tag != Tags.Locked) _transform.tag = Tags.Locked;
        MyName = _transform.name + Controls.RoomName;
        // Zero means unset, and speed then defaults to 200 degrees per second.
        speed = (speed == 0f) ? 200f : speed;

        if (!XRotate && !YRotate && !ZRotate)
        {
            print("!!!!!!! set rotation axis for " + _transform.name + " !!!!!!");
        }

        ClosedRotation = _transform.localRotation;
        OpenRotation = _transform.localRotation;

        // Only the first flagged axis is used. With none set, open equals closed.
        if (XRotate)
        {
            currentRotateVector = new Vector3(1f, 0, 0);
        }
        else if (YRotate)
        {
            currentRotateVector = new Vector3(0, 1f, 0);
        }
        else if (ZRotate)
        {
            currentRotateVector = new Vector3(0, 0, 1f);
        }

        // Adds rotationAngle to one Euler component. For example, closed Euler (0, 30, 0) with
        // YRotate and rotationAngle 90 gives an open rotation of (0, 120, 0).
        Vector3 rotateVector = OpenRotation.eulerAngles;
        rotateVector += currentRotateVector * rotationAngle;
        OpenRotation.eulerAngles = rotateVector;

        currentRotateVector *= speed;
    }
    
    public override void AnimationPlay(bool onoff, bool fastopen = false)
    {
        // Fast open snaps to the open rotation and sets ON regardless of onoff and OlderIemONOFF.
        // It skips prefs, message and sound.
        if (fastopen)
        {
            _transform.localRotation = OpenRotation;
            ON = true;
        }
        else if (!OlderIemONOFF)                // if older item closed and not opened 
        {
            rotate = true;
            // onoff true targets the closed rotation, and ON is stored as its inverse.
            TargetRotation = (onoff) ? ClosedRotation : OpenRotation;            

            ON = !onoff;
            SetPrefs(ON);

            SendMessageToYanger(ON);

            if (myOpenSound != _SoundNames.none)            // item does not have open sound - do not make noise
            {
                Invoke("InvokeOpenSound", OpenSoundDelay);
            }
        }        

        if (_ItemnameRegisration != null)
        {
            _ItemnameRegisration.RegistrateName(RegiseredName, ON);
        }
    }

    /// <summary>
    /// Sets the flag AnimationPlay checks before starting a normal rotation.
    /// </summary>
    void OlderItemOnOff(bool OnOff)
    {
        OlderIemONOFF = OnOff;      // for check if olderItem is open
    }

    void Update()
    {
        if (rotate)
        {            
			// At most speed*deltaTime degrees per frame. At the 200 default and 60 frames per
			// second that is about 3.3 degrees, so a 90 degree turn takes about 0.45 seconds.
			_transform.localRotation = Quaternion.RotateTowards(transform.localRotation, TargetRotation, Time.deltaTime*speed);
           
            if (Quaternion.Angle(_transform.localRotation, TargetRotation) < 0.1f)       //if rotation is complete, stop rotating
            {
				_transform.localRotation = TargetRotation;
                rotate = false;
            }
        }
    }
}
