/*
 * Animates a scene pickup over two clicks: the first flies it toward a given transform, grows it,
 * shrinks it to half the peak and spins it; the second grows and shrinks it again, then hides it
 * and its linked objects, plays its take sound and notifies the matching menu item. Update runs
 * one phase at a time from four flags.
 */
using UnityEngine;
using UnityEngine.Events;

public class TakeItem : MonoBehaviour {
    public _ItemNames MyName;
    public float ScalingNumber;
    public float disappeardistanse;
    public GameObject[] DisapearingAfterObject;
    public bool XRotating;
    public bool YRotating;
    public bool ZRotating;
    public bool NotItem;

    private bool taking;
    private bool scale;
    private bool unscale;
    private bool showing;
    private Vector3 MyScale;
    private Vector3 NewScale;
    private Vector3 camerapos;
    private Transform _transform;
    public static event UnityAction<_SoundNames> SoundEvent;
    public _SoundNames MyTakeSound = _SoundNames.TakeItem;

    void Start()
    {
        _transform = transform;

        if (MyName == _ItemNames.none_default) // check
        {
            print("check MyName pole in " + _transform.name);

        }

        // CheckPrefs needs _transform, set above; the rest size is captured before CheckPrefs may
        // deactivate the object.
        MyScale = transform.localScale;
        CheckPrefs();

        // Zero inspector values fall back to defaults: 0.03 arrival distance and a 1.5 growth
        // factor.
        if (disappeardistanse == 0)
        {
            disappeardistanse = 0.03f;
        }


        if(ScalingNumber == 0)
        {
            ScalingNumber =  1.5f;
        }

        NewScale.x = MyScale.x * ScalingNumber;
        NewScale.y = MyScale.y * ScalingNumber;
        NewScale.z = MyScale.z * ScalingNumber;

        if(MyTakeSound == _SoundNames.none)
        {
            MyTakeSound = _SoundNames.TakeItem;
        }
    }



    void CheckPrefs()
    {
        var prefname = StaticData.GetItemPrefName(MyName);

        // A stored key means the item was already taken: hide it and its linked objects; otherwise
        // tag it as an item.
        if(PlayerPrefs.HasKey(prefname))
        {
            
                if (DisapearingAfterObject != null)
                {
                    foreach (var obj in DisapearingAfterObject)
                    {
                        obj.SetActive(false);

                    }
                }
           
            gameObject.SetActive(false);
            
        }
        else
        {
            if(_transform.tag != Tags.Items)
            _transform.tag = Tags.Items;
        }
    }

    void InvokeOff()
    {
        gameObject.SetActive(false);
    }

    void OnTake()
    {
        // Each start is ignored while any phase runs, so repeated clicks cannot restart an
        // animation.
        if (!scale && !unscale && !taking)
        {
            scale = true;
        }
    }

    void OnClick1(Transform pos)
    {
        // The first click records the target and starts the flight after 0.1 s; a click while
        // showing runs the final grow and hide.
        if (!showing)
        {
            CameraMoveButton.Coding = true;
            Invoke("SetTaking", 0.1f);
            camerapos = pos.position;
        }
        else
        {
            OnTake();
        }
    }

    void OnClick()
    {
    }

    void SenMessageToMenu()
    {
        if (!NotItem)
        {
            // Finds the menu object by a path built from the item name, sends it OnClick and marks
            // the item in use.
            GameObject.Find("Drag and Drop Root/Item_" + MyName).SendMessage("OnClick");
            StaticData.SetInUse(MyName, true);

        
            CameraMoveButton.Coding = false;
        }
    }

    void SetTaking()
    {
        if (!taking && !scale && !unscale)
        {
            taking = true;
        }
    }



    void Update()
    {


        if (taking)
        {
            _transform.position = Vector3.Lerp(_transform.position, camerapos, Time.deltaTime * 5);
            if (Vector3.Distance(_transform.position, camerapos) < disappeardistanse)
            {

                taking = false;
                scale = true;
            }
        }
        else if (scale)
        {
            _transform.localScale = Vector3.Lerp(_transform.localScale, NewScale, Time.deltaTime * 10);
            // Only x is checked; with factor 1.5 on unit scale, the phase ends once x passes
            // 1.425.
            if (_transform.localScale.x > NewScale.x * 0.95f)
            {
                scale = false;
                unscale = true;

                // The shrink target becomes half the peak, for example 0.75 for a 1.5 peak, and
                // unscale ends below 1.1 times that, 0.825.
                MyScale = NewScale / 2;


            }
        }
        else if (unscale)
        {
            _transform.localScale = Vector3.Lerp(_transform.localScale, MyScale, Time.deltaTime * 10);

            if (_transform.localScale.x < MyScale.x * 1.1f)
            {
                // The first shrink leads to the spinning display; the second, started from OnTake
                // while showing, finishes the take.
                if (!showing)
                {

                    unscale = false;
                    showing = true;

                }
                else
                {

                    showing = false;

                    gameObject.SetActive(false);

                    if(SoundEvent != null)
                    {
                        SoundEvent(MyTakeSound);
                    }
                
        
                    if (DisapearingAfterObject != null)
                    {
                        foreach (var obj in DisapearingAfterObject)
                        {
                            obj.SetActive(false);

                        }
                    }
                    
                    SenMessageToMenu();

                }
            }
        }
        else if (showing)
        {
            // Only the first enabled axis spins, at 100 degrees per second.
            if (XRotating)
            {
                transform.Rotate((Time.deltaTime * 100), 0, 0);
            }
            else if (YRotating)
            {
                transform.Rotate(0, (Time.deltaTime * 100), 0);
            }
            else if (ZRotating)
            {
                transform.Rotate(0, 0, (Time.deltaTime * 100));
            }

        }




    }
}
