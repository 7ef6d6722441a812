/*
 * Keeps a set of numbered camera positions, each with a collider that can be clicked to move
 * there. GetScaleobject broadcasts this object's Num through the static ChangePositionEvent to
 * every enabled controller. Each controller then switches off its collider if it matches and
 * switches it on if not, so only the occupied position cannot be clicked. CameraMoving's
 * start-position request is answered only by the controller whose Num matches. That controller
 * records the position, hands over its PosititonObject through the callback and disables its
 * collider.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class ScaleObjectController : MonoBehaviour
{
    public static UnityAction<int> ChangePositionEvent;
    public Transform PosititonObject;
    Collider _collider;
    public int Num;

    public static List<int> PositionsNumsList;

    void Awake()
    {
        if(PosititonObject == null)
        {
            PosititonObject = GetComponentInChildren<Transform>();
        }

        // Every position object is forced to the Move tag, and its PosititonObject gets the same
        // tag.
        if(tag != Tags.Move)
        {
            tag = Tags.Move;
        }
        PosititonObject.tag = tag;
        _collider = GetComponent<Collider>();

        if(PositionsNumsList == null)
        {
            PositionsNumsList = new List<int>();
        }

        // Zero is treated as an unassigned position number and is only logged.
        if(Num == 0)
        {
            print("Change Position number ! " + transform.name);
        }
    }

    void Start()
    {

    }

    void OnEnable()
    {
        ChangePositionEvent += CheckPosition;
        CameraMoving.CheckStartPosEvent += CheckCameraStartPositionEvent;
    }

    void OnDisable()
    {
        ChangePositionEvent -= CheckPosition;
        CameraMoving.CheckStartPosEvent -= CheckCameraStartPositionEvent;

    }

    void CheckCameraStartPositionEvent(int num, UnityAction<Transform> callback)
    {
      if (num != Num) return;

        StaticData.SetCameraPos(num);
        callback(PosititonObject);
        ColliderOnOff(false);
    }

    void CheckPosition(int num)
    {
        if (num == Num)
            StaticData.SetCameraPos(num);
      
        // The matching controller gets false and becomes unclickable; all others get true.
        ColliderOnOff(num != Num);
    }

    void ColliderOnOff(bool enable)
    {
        _collider.enabled = enable;
    }

    public Transform GetScaleobject()
    {
        ColliderOnOff(false);
        ChangePositionEvent(Num);
        return PosititonObject;
    }
}
