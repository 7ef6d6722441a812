/*
 * Places the main camera on a saved spot at Start and turns taps into actions. Start reads the
 * spot number from prefs, or -1 when there is none, and hands it to CheckStartPosEvent listeners
 * together with SetPosition as a callback, so the listener chooses the Transform. OnTap does one
 * of three things. It starts a glide to a Move spot's target, or it sends an item OnClick1 with
 * the display point, or it sends anything else OnClick1. Update eases position and rotation toward
 * the target, then snaps onto it. ExitDoor's event can switch taps off.
 */
using UnityEngine;
using UnityEngine.Events;

// On the main camera: puts the camera on the spot saved by the last exit door, sends a tapped thing
// OnClick1 and moves to a tapped "Move" spot.
public class CameraMoving : MonoBehaviour
{
    /// <summary>
    /// A listener gets the saved spot index and a callback, and calls the callback with that spot's
    /// Transform if it knows the index.
    /// </summary>
    public static event UnityAction<int, UnityAction<Transform>> CheckStartPosEvent;

    public Transform ItemPosition;      // a taken item flies here to be shown
    public float MoveSpeed;

    Transform _transform;
    Transform _target;
    bool _moving;
    bool _enabled = true;
    GameObject _shownItem;

    void OnEnable()
    {
        ExitDoor.DisableCameraMoveEvent += EnableMove;
    }

    void OnDisable()
    {
        ExitDoor.DisableCameraMoveEvent -= EnableMove;
    }

    void Start()
    {
        _transform = transform;

        // A zero speed from the inspector would leave the glide standing still, so 5 is used.
        if (MoveSpeed == 0)
            MoveSpeed = 5;

        string pref = PrefNames.Yacht_CameraPosition.ToString();
        int startPosition = PlayerPrefs.HasKey(pref) ? PlayerPrefs.GetInt(pref) : -1;

        if (CheckStartPosEvent != null)
        {
            // With no listener the camera keeps the position it has in the scene.
            CheckStartPosEvent(startPosition, SetPosition);
        }
    }

    void SetPosition(Transform pos)
    {
        _transform.position = pos.position;
        _transform.rotation = pos.rotation;
    }

    void EnableMove(bool enable)
    {
        _enabled = enable;
        // Disabling also drops a glide in progress; enabling again does not resume it.
        if (!enable)
            ResetMove();
    }

    public void ResetMove()
    {
        _moving = false;
    }

    void OnTap(TapGesture gesture)
    {
        if (!_enabled)
            return;

        if (CameraMoveButton.Coding)
        {
            // an item shown before the camera: the next tap sends it to the inventory
            if (_shownItem != null && _shownItem.activeSelf)
                _shownItem.SendMessage("OnClick1", ItemPosition);
            return;
        }

        GameObject obj = gesture.Selection;
        if (obj == null)
            return;

        if (obj.tag == Tags.Move)
        {
            ScaleObjectController spot = obj.GetComponent<ScaleObjectController>();
            if (spot != null)
            {
                _target = spot.GetScaleobject();
                _moving = true;
            }
        }
        else if (obj.tag == Tags.Items)
        {
            _shownItem = obj;
            obj.SendMessage("OnClick1", ItemPosition);
        }
        else
        {
            obj.SendMessage("OnClick1", SendMessageOptions.DontRequireReceiver);
        }
    }

    void Update()
    {
        if (_moving)
        {
            // Lerping by MoveSpeed × deltaTime covers a fixed share of the remaining gap each
            // frame (at speed 5 and 60 fps about 8%), so it slows near the end and never quite
            // arrives. Hence the 0.01-unit and 1-degree threshold and the snap below.
            _transform.position = Vector3.Lerp(_transform.position, _target.position, MoveSpeed * Time.deltaTime);
            _transform.rotation = Quaternion.Lerp(_transform.rotation, _target.rotation, MoveSpeed * Time.deltaTime);

            if (Vector3.Distance(_transform.position, _target.position) < 0.01f && Quaternion.Angle(_transform.rotation, _target.rotation) < 1)
            {
                SetPosition(_target);
                _moving = false;
            }
        }
    }
}
