/*
 * Each social button press grants one free hint, up to three per button. A press sends the
 * button's message to tsFacebook, raises that button's counter in PlayerPrefs, logs an analytics
 * event and tells Hints to add one hint.
 */
using UnityEngine;

public class FreeHint : MonoBehaviour
{
    public virtual void fbButtonPurchase()
    {
        // GetInt gives 0 for a missing key, so counters 0, 1 and 2 are rewarded and a fourth press
        // is ignored.
        int @int = PlayerPrefs.GetInt("fhfb");
        if (@int < 3)
        {
            doAction("fbButton");
            @int++;
            PlayerPrefs.SetInt("fhfb", @int);
            PlayerPrefs.Save();
            UnityEngine.Analytics.Analytics.CustomEvent("fbButtonFreeHint");
            GameObject.Find("Hints").SendMessage("addHints", 1);
        }
    }

    public virtual void twButtonPurchase()
    {
        int @int = PlayerPrefs.GetInt("fhtw");
        if (@int < 3)
        {
            doAction("twButton");
            @int++;
            PlayerPrefs.SetInt("fhtw", @int);
            PlayerPrefs.Save();
            UnityEngine.Analytics.Analytics.CustomEvent("twButtonFreeHint");
            GameObject.Find("Hints").SendMessage("addHints", 1);
        }
    }

    public virtual void doAction(string action)
    {
        Debug.Log("Action=" + action);
        GameObject facebook = GameObject.Find("tsFacebook");
        if (facebook != null)
        {
            facebook.SendMessage(action);
        }
    }
}
