/*
 * Turns the object once, on demand, from the world rotation it had at Awake to that rotation plus
 * rotationAngle degrees about one axis. Awake computes the target. Open only raises the rotate
 * flag. Update then steps toward the target each frame until it is within 0.1 degrees, snaps to it
 * and clears the flag. No path turns it back.
 */
using UnityEngine;

public class ExitDoorRotation : MonoBehaviour
{
    public bool XRotate;       // need for determining what axis need rotate object.
    public bool YRotate;
    public bool ZRotate;
    public float rotationAngle;

    public float speed;                        // object rotation speed
    public bool rotate;                        //togle on rotate

    Vector3 currentRotateVector = Vector3.zero;    // Rotation axis vector
    Quaternion OpenRotation;                       // Open door state rotation
    Transform _transform;

    void Awake()
    {
        _transform = transform;
        // Zero means unset, and the rotation then runs at 100 degrees per second.
        speed = (speed == 0f) ? 100f : speed;

        if (!XRotate && !YRotate && !ZRotate)
        {
            print("!!!!!!! set rotation axis for " + _transform.name + " !!!!!!");
        }
     
        OpenRotation = _transform.rotation;

        // Only the first flagged axis is used. With none set, the target equals the start
        // rotation.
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

        Vector3 rotateVector = OpenRotation.eulerAngles;
        rotateVector += currentRotateVector * rotationAngle;
        OpenRotation.eulerAngles = rotateVector;
       
        currentRotateVector *= speed;
    }

    public void Open()
    {        
        rotate = true;
    }

    void Update()
    {
        if (rotate)
        {
            // RotateTowards turns at most speed*deltaTime degrees per frame. At 100 and 60 frames
            // per second that is about 1.7 degrees, so a 90 degree turn takes about 0.9 seconds.
            _transform.rotation = Quaternion.RotateTowards(transform.rotation, OpenRotation, speed*Time.deltaTime);
           
            if (Quaternion.Angle(_transform.rotation, OpenRotation) < 0.1f)       //if rotation is complete, stop rotating
            {
                _transform.rotation = OpenRotation;
                rotate = false;
            }
        }
    }
}
