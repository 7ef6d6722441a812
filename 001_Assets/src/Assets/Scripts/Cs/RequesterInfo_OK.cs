/*
 * Shows an informational dialog with an OK button. open fills the optional header and info text,
 * records a callback, switches a dimming background on or off by whether the BG key is present,
 * resizes the background sprite and the info label, and scales the panel in. OK reports true to
 * the callback and closes. The close tween's completion hides both the dim layer and the panel.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RequesterInfo_OK : MonoBehaviour
{
    public RequesterInfo_OK()
    {
        this.returnFunc = string.Empty;
    }

    public virtual void open(Hashtable @params)
    {
        // Header and Info are set only when present, so an omitted key keeps the text from the
        // previous opening.
        if (@params["Header"] != null)
        {
            headerText.text = (string)@params["Header"];
        }
        if (@params["Info"] != null)
        {
            infoText.text = (string)@params["Info"];
        }
        returnGO = (GameObject)@params["Go"];
        returnFunc = (string)@params["Func"];
        this.requesterGO.SetActive(true);
        // Only the key's presence matters: any non-null value, even false, turns the dim layer on.
        if (@params["BG"] != null)
            this.blackBG.SetActive(true);
        else
            this.blackBG.SetActive(false);
        GameObject dialogBG = GameObject.Find("RequesterInfoOK/Sprite-BG");
        // Width, Height and ScrollHeight must be boxed ints, or the unboxing throws.
        if (@params["Width"] != null && dialogBG != null)
            dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
        if (@params["Height"] != null && dialogBG != null)
            dialogBG.GetComponent<UISprite>().height = (int)@params["Height"];
        if (@params["ScrollHeight"] != null && this.InfoPart != null)
        {
            UILabel infoPartLabel = this.InfoPart.GetComponent<UILabel>();
            if (infoPartLabel != null)
            {
                infoPartLabel.height = (int)@params["ScrollHeight"];
                Debug.Log("Dette var en UILabel, og er satt til " + @params["ScrollHeight"]);
            }
        }
        // Sets the scrollbar to the same fixed value each time the dialog opens.
        scollBar.value = 0.02f;
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
    }

    public virtual void buttonOKPressed()
    {
        if (this.returnGO != null && this.returnFunc != string.Empty)
            returnGO.SendMessage(returnFunc, true);
        this.closeRequester();
    }

    public virtual void closeRequester()
    {
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        this.blackBG.SetActive(false);
        this.requesterGO.SetActive(false);
    }

    private GameObject returnGO;
    private string returnFunc;
    public GameObject requesterGO;
    public UILabel headerText;
    public UILabel infoText;
    public GameObject blackBG;
    public GameObject InfoPart;
    public UIScrollBar scollBar;
}
