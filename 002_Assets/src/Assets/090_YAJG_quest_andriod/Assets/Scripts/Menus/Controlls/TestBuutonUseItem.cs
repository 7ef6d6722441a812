using UnityEngine;
using UnityEngine.UI;

public class TestBuutonUseItem : TestButtonTakeItem
{
    public static event UnityEngine.Events.UnityAction ClickEvent;
    public static event UnityEngine.Events.UnityAction<_ItemNames> UsedEvent;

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
