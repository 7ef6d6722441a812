/*
 * On click, raises the static ClickEvent when it has subscribers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestItemsMenuOffButton : ButtonClickScript
{
    public static event UnityAction ClickEvent;
    public override void Click()
    {

        if (ClickEvent != null)
            ClickEvent();
    }
}
