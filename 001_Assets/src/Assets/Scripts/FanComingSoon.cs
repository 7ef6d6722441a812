/*
 * Each of the four button handlers logs its action and sends a message of the same name to the
 * object tsFacebook. If that object is missing from the scene, the press does nothing.
 */
using UnityEngine;

public class FanComingSoon : MonoBehaviour
{
    public virtual void comingSoonButton()
    {
        doAction("comingSoonButton");
    }

    public virtual void closeFan()
    {
        doAction("closeFan");
    }

    public virtual void fbFan()
    {
        doAction("fbFan");
    }

    public virtual void twFan()
    {
        doAction("twFan");
    }

    public virtual void doAction(string action)
    {
        Debug.Log("Button Action=" + action);
        GameObject facebook = GameObject.Find("tsFacebook");
        if (facebook != null)
        {
            facebook.SendMessage(action);
        }
    }
}
