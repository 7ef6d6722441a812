using UnityEngine;

public class FreeHint : MonoBehaviour
{
    public virtual void fbButtonPurchase()
    {
        int @int = PlayerPrefs.GetInt("fhfb");
        if (@int < 3)
        {
            doAction("fbButton");
            @int++;
            PlayerPrefs.SetInt("fhfb", @int);
            PlayerPrefs.Save();
            UnityEngine.Analytics.Analytics.CustomEvent("fbButtonFreeHint");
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
        }
    }

    public virtual void doAction(string action)
    {
        Debug.Log("Action=" + action);
        GameObject gameObject = GameObject.Find("tsFacebook");
        if (gameObject != null)
        {
            gameObject.SendMessage(action);
        }
    }
}
