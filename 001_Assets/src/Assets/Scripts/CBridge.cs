/*
 * Connects this object to a shared code-entry panel. Each open method disables a finger-gesture
 * object, remembers it in a field, and sends Panel-RequesterCode a Hashtable that holds this
 * object, the name of a Done method and the expected code. That Done method takes the bool result,
 * re-enables the remembered gesture object and passes the result on to a GUI object. An open call
 * must therefore come before its Done call, or the field is still unset.
 */
using UnityEngine;
using System.Collections;

public class CBridge : MonoBehaviour
{
    private GameObject fingerGestures;

    public virtual void openPrisonDoorCodePanel()
    {
        // The prison variant uses the "!!"-prefixed gesture and GUI objects and a fixed code; the
        // other two take the code as an argument and use the "_"-prefixed objects.
        fingerGestures = GameObject.Find("!!FingerGestureObj");
        fingerGestures.SetActive(false);
        // "Go" and "Func" tell the panel which object and method get the result, and "Code" is the
        // value the entry is checked against.
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Go", gameObject);
        hashtable.Add("Func", "prisonDoorCodePanelDone");
        hashtable.Add("Code", "4829");
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable);
    }

    public virtual void prisonDoorCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject.Find("!!initGUI").SendMessage("codeFromPrisonDoorDone", correct);
        // Only a correct entry writes Gadget_number; a wrong one leaves that preference as it was.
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
        hashtable.Add("Go", gameObject);
        hashtable.Add("Func", "doorCodePanelDone");
        hashtable.Add("Code", code);
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable);
    }

    public virtual void doorCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject.Find("_GUI").SendMessage("codeFromDoorDone", correct);
    }

    public virtual void openDigitCodePanel(string code)
    {
        fingerGestures = GameObject.Find("_FingerGestureObj");
        fingerGestures.SetActive(false);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Go", gameObject);
        hashtable.Add("Func", "digitCodePanelDone");
        hashtable.Add("Code", code);
        GameObject.Find("Panel-RequesterCode").SendMessage("open", hashtable);
    }

    public virtual void digitCodePanelDone(bool correct)
    {
        fingerGestures.SetActive(true);
        GameObject.Find("_GUI").SendMessage("digitCodeDoneMenu", correct);
    }
}
