/*
 * Debug menu button that marks one item as taken. Init stores the item and its label. Click sends
 * OnClick to the scene object at "Drag and Drop Root/Item_" plus the item name. It then sets the
 * item in use, writes 0 under its pref key and raises ClickEvent, which the take menu uses to
 * toggle itself.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestButtonTakeItem : ButtonClickScript
{

    public static event UnityAction ClickEvent;
    public Text MyText;
    protected _ItemNames _myName;
    public _ItemNames MyName;
    
    void Start()
    {
   
    }

    public override void Click()
    {
        print(_myName);
        try
        {
            // If the object is not found, the exception is rethrown, so the steps after it do not
            // run.
            GameObject.Find("Drag and Drop Root/Item_" + _myName).SendMessage("OnClick");
        }
        catch (System.Exception)
        {
            throw;
        }
        



        StaticData.SetInUse(_myName, true);

        var prefname = StaticData.GetItemPrefName(_myName);
        PlayerPrefs.SetInt(prefname,0);
        if (ClickEvent != null)
            ClickEvent();
    }


    public void Init(_ItemNames iname, string txt)
    {
        // _myName is what Click uses, and MyName is a public copy of the same value.
        _myName = iname;
        MyName = iname;
        MyText.text = txt;
    }
}
