/*
 * Shows a timed message that slides in from off-screen and later slides back out on its own. open
 * reads the text, the callback target and the layout options from a Hashtable, picks start and end
 * points from the placement, and starts an iTween move. Update watches a realtime deadline and,
 * once it passes, tweens back to the start and calls hideMessage when that move finishes.
 * buttonOKPressed skips the exit tween and hides at once; both paths clear messageActive first, so
 * each message is hidden by only one of them.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class QuickMessage : MonoBehaviour
{
    public QuickMessage()
    {
        this.returnFunc = string.Empty;
    }

    public virtual void Start()
    {
        this.messageActive = false;
    }

    public virtual void Update()
    {
        if (this.messageActive)
        {
            // Uses realtimeSinceStartup, so the deadline still runs out while Time.timeScale is
            // zero.
            if (!(showTimer >= Time.realtimeSinceStartup))
            {
                this.messageActive = false;
                iTween.MoveTo(gameObject, new Hashtable() { { "position", new Vector3(startX, startY, 0f) }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "hideMessage" } });
            }
        }
    }

    public virtual void open(Hashtable @params)
    {
        if (this.messageSnd != null)
            NGUITools.PlaySound(this.messageSnd);
        infoText.text = (string)@params["Info"];
        returnGO = (GameObject)@params["Go"];
        returnFunc = (string)@params["Func"];
        this.requesterGO.SetActive(true);
        GameObject dialogBG = GameObject.Find("QuickMessage/Sprite-BG");
        // Width, Height and Duration are unboxed directly, so they must be stored as a boxed int,
        // int and float; a different numeric type throws InvalidCastException.
        if (@params["Width"] != null && dialogBG != null)
            dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
        if (@params["Height"] != null && dialogBG != null)
            dialogBG.GetComponent<UISprite>().height = (int)@params["Height"];
        float dialogBGHeight = dialogBG.GetComponent<UISprite>().height;
        if (@params["Duration"] != null)
            showDuration = (float)@params["Duration"];
        else
            showDuration = 2.4f;
        this.placement = "Right";
        this.startX = 0;
        this.startY = 0;
        this.endX = 0;
        this.endY = 0;
        // Screen height in NGUI virtual units, used to place Top and Bottom messages relative to
        // the screen edge.
        float lScreenSize = NGUITools.screenSize.y * FindObjectOfType<UIRoot>().pixelSizeAdjustment;
        if (@params["Placement"] != null)
        {
            placement = (string)@params["Placement"];
        }
        if (this.placement == "Right")
            this.startX = -1500;
        if (this.placement == "Left")
            this.startX = 1500;
        // With a screen height of 1000 and a background 100 high, Top starts at y 600 and ends at
        // 500 - 50 - 20 = 430, while Bottom mirrors this to -600 and -430. Any placement string
        // that matches none of the four leaves both points at the origin, so nothing visibly
        // slides.
        if (this.placement == "Top")
        {
            this.startY = (lScreenSize * 0.5f) + dialogBGHeight;
            this.endY = (lScreenSize * 0.5f) - (dialogBGHeight * 0.5f) - 20f;
        }
        if (this.placement == "Bottom")
        {
            this.startY = 0f - (lScreenSize * 0.5f) - dialogBGHeight;
            this.endY = 0f - (lScreenSize * 0.5f) + ((dialogBGHeight * 0.5f) + 20f);
        }
        gameObject.transform.localPosition = new Vector3(startX, startY, 0f);
        iTween.MoveTo(gameObject, new Hashtable() { { "position", new Vector3(endX, endY, 0f) }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
        showTimer = Time.realtimeSinceStartup + showDuration;
        this.messageActive = true;
    }

    public virtual void buttonOKPressed()
    {
        if (this.messageActive)
        {
            this.messageActive = false;
            this.hideMessage();
        }
    }

    public virtual void hideMessage()
    {
        // Parks the message far below the view before disabling it, then reports true to the
        // caller's callback.
        gameObject.transform.localPosition = new Vector3(0f, -5000f, 0f);
        this.requesterGO.SetActive(false);
        if (this.returnGO != null && this.returnFunc != string.Empty)
            returnGO.SendMessage(returnFunc, true);
    }

    private GameObject returnGO;
    private string returnFunc;
    public GameObject requesterGO;
    public UILabel infoText;
    private string placement;
    public float startX;
    public float startY;
    public float endX;
    public float endY;
    private bool messageActive;
    private float showTimer;
    private float showDuration;
    public AudioClip messageSnd;
}
