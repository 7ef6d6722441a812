/*
 * Debug button that marks an item used without the drag-and-drop call. It sets the item in use and
 * stores 1 under its pref key. It then raises its own ClickEvent, followed by UsedEvent carrying
 * the item.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestBuutonUseItem : TestButtonTakeItem
{
    /// <summary>
    /// This is a separate static event from the base ClickEvent, so subscribers to one are not
    /// called by the other.
    /// </summary>
    public static event UnityAction ClickEvent;
    public static event UnityAction<_ItemNames> UsedEvent;

    public override void Click()
    {
        StaticData.SetInUse(_myName, true);
        string prefname = StaticData.GetItemPrefName(_myName);
        PlayerPrefs.SetInt(prefname, 1);
        
        if (ClickEvent != null)
            ClickEvent();

        if (UsedEvent != null)
            UsedEvent(_myName);

    }

}
