/*
 * On AnimationPlay, raises OpenIconEvent for any subscribers, marks the icon on, tints its
 * material with OnColor and stores the state through SetPrefs.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwimGearIcon : OpenItem
{
    public static event UnityAction OpenIconEvent;
    public Color OnColor;
    public Color OffColor;
    public override void AnimationPlay(bool onoff, bool fastopen = false)
    {
        if (OpenIconEvent != null)
        {
            OpenIconEvent();
        }
        ON = true;
        GetComponent<MeshRenderer>().material.color = ON ? OnColor : OffColor;
        SetPrefs(ON);
    }
}
