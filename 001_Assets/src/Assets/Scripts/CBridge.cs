using UnityEngine;
using System.Collections;

public class CBridge : MonoBehaviour
{
    private GameObject fingerGestures;

    public virtual void openPrisonDoorCodePanel()
    {
        fingerGestures = GameObject.Find("!!FingerGestureObj");
        fingerGestures.SetActive(false);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Go", base.gameObject);
        hashtable.Add("Func", "prisonDoorCodePanelDone");
        hashtable.Add("Code", "4829");
        Hashtable hashtable2 = hashtable;
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable2);
    }

    public virtual void prisonDoorCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject gameObject = GameObject.Find("!!initGUI");
        gameObject.SendMessage("codeFromPrisonDoorDone", correct);
        if (correct)
        {
            PlayerPrefs.SetInt("Gadget_number", 15);
        }
    }

    public virtual void openDoorCodePanel(string code)
    {
        fingerGestures = GameObject.Find("_FingerGestureObj");
        fingerGestures.SetActive(false);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Go", base.gameObject);
        hashtable.Add("Func", "doorCodePanelDone");
        hashtable.Add("Code", code);
        Hashtable hashtable2 = hashtable;
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable2);
    }

    public virtual void doorCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject gameObject = GameObject.Find("_GUI");
        gameObject.SendMessage("codeFromDoorDone", correct);
    }

    public virtual void openDigitCodePanel(string code)
    {
        fingerGestures = GameObject.Find("_FingerGestureObj");
        fingerGestures.SetActive(false);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Go", base.gameObject);
        hashtable.Add("Func", "digitCodePanelDone");
        hashtable.Add("Code", code);
        Hashtable hashtable2 = hashtable;
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable2);
    }

    public virtual void digitCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject gameObject = GameObject.Find("_GUI");
        gameObject.SendMessage("digitCodeDoneMenu", correct);
    }
}
