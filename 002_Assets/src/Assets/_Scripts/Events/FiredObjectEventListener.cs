/*
 * Relays one object's opening to the switches. It listens to every OpenItemWithEvent.OpenEvent,
 * but raises EnableSwithcEvent only when the sender's name equals FiredObjectName and the event is
 * an open, not a close. The fast flag plays no part.
 */
using UnityEngine;
using UnityEngine.Events;

// Watches the object named FiredObjectName: when it opens (OpenItemWithEvent.OpenEvent), the
// switches (CheckSwitchStatusEventHandler) are enabled.
public class FiredObjectEventListener : MonoBehaviour
{
    public string FiredObjectName;

    public static event UnityAction EnableSwithcEvent;

    void OnEnable()
    {
        OpenItemWithEvent.OpenEvent += OpenItemWithEventOnOpenEvent;
    }

    void OnDisable()
    {
        OpenItemWithEvent.OpenEvent -= OpenItemWithEventOnOpenEvent;
    }

    void OpenItemWithEventOnOpenEvent(bool close, bool fast, string senderName)
    {
        if (senderName != FiredObjectName || close) return;

        if (EnableSwithcEvent != null)
        {
            EnableSwithcEvent();
        }
    }
}
