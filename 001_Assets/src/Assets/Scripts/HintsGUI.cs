/*
 * Relays hint-menu buttons to the Hints object under the same message names, without logging and
 * without checking that the object exists.
 */
using UnityEngine;

public class HintsGUI : MonoBehaviour
{
    public virtual void hints2()
    {
        GameObject.Find("Hints").SendMessage("hints2");
    }

    public virtual void hints5()
    {
        GameObject.Find("Hints").SendMessage("hints5");
    }

    public virtual void hintsClose()
    {
        GameObject.Find("Hints").SendMessage("hintsClose");
    }

    public virtual void helperClicked()
    {
        // Every click sends the same parameter "old". So in Prison, after one paid hint, later
        // clicks through this relay show hints without spending any.
        GameObject.Find("Hints").SendMessage("helperClicked", "old");
    }

    public virtual void hintsRequesterYes()
    {
        GameObject.Find("Hints").SendMessage("hintsRequesterYes");
    }

    public virtual void hintsRequesterNo()
    {
        GameObject.Find("Hints").SendMessage("hintsRequesterNo");
    }
}
