using System;

[Serializable]
public class QuickMessage : UnityEngine.MonoBehaviour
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
            if (!(this.showTimer >= UnityEngine.Time.realtimeSinceStartup))
            {
                this.messageActive = false;
                UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
                Boo.Lang.Hash hash = new Boo.Lang.Hash();
                hash.Add((object)"position", (object)new UnityEngine.Vector3((float)this.startX, (float)this.startY, 0f));
                hash.Add((object)"time", (object)0.6f);
                hash.Add((object)"islocal", (object)true);
                hash.Add((object)"easetype", (object)"easeInQuad");
                hash.Add((object)"oncompletetarget", (object)((UnityEngine.Component)this).gameObject);
                hash.Add((object)"oncomplete", (object)"hideMessage");
                iTween.MoveTo(target, (System.Collections.Hashtable)hash);
            }
        }
    }

    public virtual void open(System.Collections.Hashtable @params)
    {
        if (this.messageSnd != null)
            NGUITools.PlaySound(this.messageSnd);
        UILabel infoLabel = this.infoText;
        object infoValue = (object)@params[(object)"Info"];
        if (!(infoValue is string))
            infoValue = Boo.Lang.Runtime.RuntimeServices.Coerce(infoValue, typeof(string));
        infoLabel.text = (string)infoValue;
        QuickMessage message = this;
        object goValue = (object)@params[(object)"Go"];
        if (!(goValue is UnityEngine.GameObject))
            goValue = Boo.Lang.Runtime.RuntimeServices.Coerce(goValue, typeof(UnityEngine.GameObject));
        message.returnGO = (UnityEngine.GameObject)goValue;
        QuickMessage funcMessage = this;
        object funcValue = (object)@params[(object)"Func"];
        if (!(funcValue is string))
            funcValue = Boo.Lang.Runtime.RuntimeServices.Coerce(funcValue, typeof(string));
        funcMessage.returnFunc = (string)funcValue;
        this.requesterGO.SetActive(true);
        UnityEngine.GameObject dialogBG = UnityEngine.GameObject.Find("QuickMessage/Sprite-BG");
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Width"], (object)null) && dialogBG != null)
            ((UISprite)dialogBG.GetComponent(typeof(UISprite))).width = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(@params[(object)"Width"]);
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Height"], (object)null) && dialogBG != null)
            ((UISprite)dialogBG.GetComponent(typeof(UISprite))).height = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(@params[(object)"Height"]);
        float dialogBGHeight = ((UISprite)dialogBG.GetComponent(typeof(UISprite))).height;
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Duration"], (object)null))
            this.showDuration = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(@params[(object)"Duration"]);
        else
            this.showDuration = 2.4f;
        this.placement = "Right";
        this.startX = 0;
        this.startY = 0;
        this.endX = 0;
        this.endY = 0;
        float lScreenSize = NGUITools.screenSize.y * ((UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot))).pixelSizeAdjustment;
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Placement"], (object)null))
        {
            QuickMessage placementMessage = this;
            object placementValue = (object)@params[(object)"Placement"];
            if (!(placementValue is string))
                placementValue = Boo.Lang.Runtime.RuntimeServices.Coerce(placementValue, typeof(string));
            placementMessage.placement = (string)placementValue;
        }
        if (this.placement == "Right")
            this.startX = -1500;
        if (this.placement == "Left")
            this.startX = 1500;
        if (this.placement == "Top")
        {
            this.startY = ((lScreenSize * 0.5f) + dialogBGHeight);
            this.endY = ((lScreenSize * 0.5f) - (dialogBGHeight * 0.5f) - 20f);
        }
        if (this.placement == "Bottom")
        {
            this.startY = (0f - (lScreenSize * 0.5f) - dialogBGHeight);
            this.endY = (0f - (lScreenSize * 0.5f) + ((dialogBGHeight * 0.5f) + 20f));
        }
        ((UnityEngine.Component)this).gameObject.transform.localPosition = new UnityEngine.Vector3((float)this.startX, (float)this.startY, 0f);
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"position", (object)new UnityEngine.Vector3((float)this.endX, (float)this.endY, 0f));
        hash.Add((object)"time", (object)0.6f);
        hash.Add((object)"islocal", (object)true);
        hash.Add((object)"easetype", (object)"easeOutBack");
        iTween.MoveTo(target, (System.Collections.Hashtable)hash);
        this.showTimer = UnityEngine.Time.realtimeSinceStartup + this.showDuration;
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
        ((UnityEngine.Component)this).gameObject.transform.localPosition = new UnityEngine.Vector3(0f, -5000f, 0f);
        this.requesterGO.SetActive(false);
        if (this.returnGO != null && this.returnFunc != string.Empty)
            this.returnGO.SendMessage(this.returnFunc, (object)true);
    }

    private UnityEngine.GameObject returnGO;
    private string returnFunc;
    public UnityEngine.GameObject requesterGO;
    public UILabel infoText;
    private string placement;
    public float startX;
    public float startY;
    public float endX;
    public float endY;
    private bool messageActive;
    private float showTimer;
    private float showDuration;
    public UnityEngine.AudioClip messageSnd;

    public virtual void Main()
    { }
}
