/*
 * On click, calls the static ClickAction delegate when one is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class TestUsedItemOffButton : ButtonClickScript
{
    public static UnityAction ClickAction;

    public override void Click()
    {
        
        if (ClickAction != null)
            ClickAction();
    }
}
