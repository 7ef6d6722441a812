using UnityEngine;
using UnityEngine.Events;

public class JetSki : OpenItem
{    
    public Transform _camera;

    public OpenItem Gate;             // aquastars Ski gate open sequence
    public Transform EscaperPosition; // aquastars camera position 

    bool getInJet = false;
    bool _olderItemIsOpen = false;

    public static event UnityAction<bool> EnableCameraMove;
    public static event UnityAction<_SoundNames> Sound;

    public override void AnimationPlay(bool onoff, bool fastopen = false)
    {
        // check if olderitem is open, is yes, do nothing
        if (!_olderItemIsOpen)
        {
            Debug.Log("older item closed");
            return;
        }

        // used for PutBack sequence when hidden item is found
        if (fastopen)
        {
            ON = false;
            return;
        }

        _camera.SetParent(transform);           // set camera parent for jetski
        _camera.GetComponent<CameraMoving>().ResetMove();

        if (!Gate.GetOnOffStatus()) Gate.OnClick1();     // open gate

        getInJet = true;
    }

    // for olderItem ONOFF setting
    public void OlderItemOnOff(bool on)
    {
        _olderItemIsOpen = on;
    }

    void Go()
    {
        MyAnim.AddClip(OpenAnimation, "open");
        MyAnim.Play("open");

        if (Sound != null)
        {
            Sound.Invoke(myOpenSound);
        }
    }

    // smooth camera rotation to jet pilot position
    public void Update()
    {
        if (getInJet)
        {
            _camera.position = Vector3.Lerp(_camera.position, EscaperPosition.position, Time.deltaTime * 5f);
            _camera.rotation = Quaternion.Lerp(_camera.rotation, EscaperPosition.rotation, Time.deltaTime * 5f);

            if (Quaternion.Angle(_camera.rotation, EscaperPosition.rotation) < 2)
                
            {
                if ((EscaperPosition.position - _camera.position).sqrMagnitude < 0.025f)
                {
                    getInJet = false;                    
                    Go();
                }
            }        
        }
    }

   
}
