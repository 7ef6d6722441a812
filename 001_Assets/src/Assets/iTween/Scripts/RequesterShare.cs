/*
 * Shows a share dialog. open sets the header and text, sizes the background, shows only the
 * shareAndroid group while hiding the Facebook, Twitter, message and side share buttons, then
 * grows the dialog in. The fb, tw and msg handlers hide the dialog at once, without the shrink
 * tween, and pass a method name to the scene object named tsFacebook through goFunction.
 * shareButton asks that object to open the native share.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class RequesterShare : MonoBehaviour
{
    public GameObject requesterGO;

    public UILabel headerText;
    public UILabel infoText;

    public GameObject fbBtn;
    public GameObject twBtn;
    public GameObject msgBtn;

    public GameObject shareButtonLeft;
    public GameObject shareAndroid;
    public GameObject shareButtonRight;

    public virtual void open(Hashtable @params)
    {
        if (@params["Header"] != null)
        {
            headerText.text = (string)@params["Header"];
        }

        infoText.text = (string)@params["Info"];

        GameObject dialogBG = GameObject.Find("RequesterShare/Sprite-BG");

        if (@params["Width"] != null && dialogBG != null)
        {
            dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
        }

        if (@params["Height"] != null && dialogBG != null)
        {
            dialogBG.GetComponent<UISprite>().height = (int)@params["Height"];
        }

        bool hasNativeShare = true;

        shareAndroid.SetActive(true);

        fbBtn.SetActive(false);
        twBtn.SetActive(false);
        msgBtn.SetActive(false);
        shareButtonLeft.SetActive(false);
        shareButtonRight.SetActive(false);

        if (!hasNativeShare)
        {
            endCloseRequester();
        }
        else
        {
            requesterGO.SetActive(true);
            gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
        }
    }

    public virtual void closeRequester()
    {
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        requesterGO.SetActive(false);
    }

    /// <summary>
    /// The dialog is hidden before the message is sent, and it stays hidden even if no tsFacebook
    /// object exists.
    /// </summary>
    public virtual void fbButton()
    {
        endCloseRequester();
        goFunction("fbButton");
    }

    public virtual void twButton()
    {
        endCloseRequester();
        goFunction("twButton");
    }

    public virtual void msgButton()
    {
        endCloseRequester();
        // The message button forwards the name sendEmail rather than its own handler name.
        goFunction("sendEmail");
    }

    public virtual void shareButton()
    {
        GameObject.Find("tsFacebook").SendMessage("openNativeShare");
    }

    /// <summary>
    /// Looks the object up by name on every call, and does nothing if it is absent or inactive,
    /// since GameObject.Find skips inactive objects.
    /// </summary>
    public virtual void goFunction(string func)
    {
        GameObject fbObj = GameObject.Find("tsFacebook");

        if (fbObj != null)
        {
            fbObj.SendMessage(func);
        }
    }
}
