using UnityEngine;

// An inventory icon "Drag and Drop Root/Item_<MyName>": shown while its item is taken and not used
// (StaticData, from the prefs), shown when TakeItem or a test button sends OnClick, hidden when the
// item is used. Dragged and released on a thing, it sends that thing OnOpen(icon).
public class CheckMenuPrefs : MonoBehaviour
{
    public _ItemNames MyName;

    bool _dragging;

    void OnEnable()
    {
        StaticData.RegisterUsedItem += CheckUsedItem;
    }

    void OnDisable()
    {
        StaticData.RegisterUsedItem -= CheckUsedItem;
    }

    void Start()
    {
        if (StaticData.ItemInUse == null)
        {
            StaticData.SetItemsStatuses();
        }

        ShowIcon(StaticData.CheckItemInUse(MyName));
    }

    void OnClick()
    {
        ShowIcon(true);
    }

    void CheckUsedItem(_ItemNames iname)
    {
        if (iname == MyName)
            ShowIcon(false);
    }

    void ShowIcon(bool show)
    {
        GetComponent<UIWidget>().alpha = show ? 1 : 0;
    }

    void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            _dragging = gesture.Selection == gameObject && StaticData.CheckItemInUse(MyName);
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended && _dragging)
        {
            _dragging = false;

            Ray ray = Camera.main.ScreenPointToRay(new Vector3(gesture.Position.x, gesture.Position.y, 0f));
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000f))
            {
                hit.transform.gameObject.SendMessage("OnOpen", gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
