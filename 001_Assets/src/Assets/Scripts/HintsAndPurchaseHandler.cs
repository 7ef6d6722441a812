/*
 * Each button handler logs its action and sends a message of the same name to the object Hints. A
 * press is dropped when no Hints object exists.
 */
using UnityEngine;

public class HintsAndPurchaseHandler : MonoBehaviour
{
    public virtual void hintsRequesterYes()
    {
        doAction("hintsRequesterYes");
    }

    public virtual void hintsRequesterNo()
    {
        doAction("hintsRequesterNo");
    }

    public virtual void hints2()
    {
        doAction("hints2");
    }

    public virtual void hints5()
    {
        doAction("hints5");
    }

    public virtual void hintsClose()
    {
        doAction("hintsClose");
    }

    public virtual void twButton()
    {
        doAction("twButton");
    }

    public virtual void fbButton()
    {
        doAction("fbButton");
    }

    public virtual void doAction(string action)
    {
        Debug.Log("Button Action=" + action);
        GameObject hints = GameObject.Find("Hints");
        if (hints != null)
        {
            hints.SendMessage(action);
        }
    }
}
