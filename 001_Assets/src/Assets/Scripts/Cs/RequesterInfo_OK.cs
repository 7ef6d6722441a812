using System;

[Serializable]
public class RequesterInfo_OK : UnityEngine.MonoBehaviour
{
    public RequesterInfo_OK()
    {
        this.returnFunc = string.Empty;
    }

    public virtual void open(System.Collections.Hashtable @params)
    {
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Header"], (object)null))
        {
            UILabel headerLabel = this.headerText;
            object headerValue = (object)@params[(object)"Header"];
            if (!(headerValue is string))
                headerValue = Boo.Lang.Runtime.RuntimeServices.Coerce(headerValue, typeof(string));
            headerLabel.text = (string)headerValue;
        }
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Info"], (object)null))
        {
            UILabel infoLabel = this.infoText;
            object infoValue = (object)@params[(object)"Info"];
            if (!(infoValue is string))
                infoValue = Boo.Lang.Runtime.RuntimeServices.Coerce(infoValue, typeof(string));
            infoLabel.text = (string)infoValue;
        }
        RequesterInfo_OK goRequester = this;
        object goValue = (object)@params[(object)"Go"];
        if (!(goValue is UnityEngine.GameObject))
            goValue = Boo.Lang.Runtime.RuntimeServices.Coerce(goValue, typeof(UnityEngine.GameObject));
        goRequester.returnGO = (UnityEngine.GameObject)goValue;
        RequesterInfo_OK funcRequester = this;
        object funcValue = (object)@params[(object)"Func"];
        if (!(funcValue is string))
            funcValue = Boo.Lang.Runtime.RuntimeServices.Coerce(funcValue, typeof(string));
        funcRequester.returnFunc = (string)funcValue;
        this.requesterGO.SetActive(true);
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"BG"], (object)null))
            this.blackBG.SetActive(true);
        else
            this.blackBG.SetActive(false);
        UnityEngine.GameObject dialogBG = UnityEngine.GameObject.Find("RequesterInfoOK/Sprite-BG");
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Width"], (object)null) && dialogBG != null)
            ((UISprite)dialogBG.GetComponent(typeof(UISprite))).width = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(@params[(object)"Width"]);
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"Height"], (object)null) && dialogBG != null)
            ((UISprite)dialogBG.GetComponent(typeof(UISprite))).height = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(@params[(object)"Height"]);
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(@params[(object)"ScrollHeight"], (object)null) && this.InfoPart != null)
        {
            UILabel infoPartLabel = ((UILabel)this.InfoPart.GetComponent(typeof(UILabel)));
            if (infoPartLabel != null)
            {
                infoPartLabel.height = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(@params[(object)"ScrollHeight"]);
                UnityEngine.Debug.Log((object)Boo.Lang.Runtime.RuntimeServices.op_Addition("Dette var en UILabel, og er satt til ", @params[(object)"ScrollHeight"]));
            }
        }
        ((UIProgressBar)this.scollBar).value = 0.02f;
        ((UnityEngine.Component)this).gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"scale", (object)UnityEngine.Vector3.one);
        hash.Add((object)"time", (object)0.6f);
        hash.Add((object)"islocal", (object)true);
        hash.Add((object)"easetype", (object)"easeOutBack");
        iTween.ScaleTo(target, (System.Collections.Hashtable)hash);
    }

    public virtual void buttonOKPressed()
    {
        if (this.returnGO != null && this.returnFunc != string.Empty)
            this.returnGO.SendMessage(this.returnFunc, (object)true);
        this.closeRequester();
    }

    public virtual void closeRequester()
    {
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"scale", (object)new UnityEngine.Vector3(0.1f, 0.1f, 0.1f));
        hash.Add((object)"time", (object)0.3f);
        hash.Add((object)"islocal", (object)true);
        hash.Add((object)"easetype", (object)"easeInQuad");
        hash.Add((object)"oncompletetarget", (object)((UnityEngine.Component)this).gameObject);
        hash.Add((object)"oncomplete", (object)"endCloseRequester");
        iTween.ScaleTo(target, (System.Collections.Hashtable)hash);
    }

    public virtual void endCloseRequester()
    {
        this.blackBG.SetActive(false);
        this.requesterGO.SetActive(false);
    }

    private UnityEngine.GameObject returnGO;
    private string returnFunc;
    public UnityEngine.GameObject requesterGO;
    public UILabel headerText;
    public UILabel infoText;
    public UnityEngine.GameObject blackBG;
    public UnityEngine.GameObject InfoPart;
    public UIScrollBar scollBar;

    public virtual void Main()
    { }
}
