using System;

[Serializable]
public class RequesterCode : UnityEngine.MonoBehaviour
{
    public RequesterCode()
    {
        this.returnFunc = string.Empty;
        this.correctCode = string.Empty;
        this.enableCodeTyping = true;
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
        RequesterCode goRequester = this;
        object goValue = (object)@params[(object)"Go"];
        if (!(goValue is UnityEngine.GameObject))
            goValue = Boo.Lang.Runtime.RuntimeServices.Coerce(goValue, typeof(UnityEngine.GameObject));
        goRequester.returnGO = (UnityEngine.GameObject)goValue;
        RequesterCode funcRequester = this;
        object funcValue = (object)@params[(object)"Func"];
        if (!(funcValue is string))
            funcValue = Boo.Lang.Runtime.RuntimeServices.Coerce(funcValue, typeof(string));
        funcRequester.returnFunc = (string)funcValue;
        RequesterCode codeRequester = this;
        object codeValue = (object)@params[(object)"Code"];
        if (!(codeValue is string))
            codeValue = Boo.Lang.Runtime.RuntimeServices.Coerce(codeValue, typeof(string));
        codeRequester.correctCode = (string)codeValue;
        this.requesterGO.SetActive(true);
        this.codeText.text = string.Empty;
        this.enableCodeTyping = true;
        ((UnityEngine.Component)this).gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"scale", (object)UnityEngine.Vector3.one);
        hash.Add((object)"time", (object)0.6f);
        hash.Add((object)"islocal", (object)true);
        hash.Add((object)"easetype", (object)"easeOutBack");
        iTween.ScaleTo(target, (System.Collections.Hashtable)hash);
        UnityEngine.MonoBehaviour.print((object)Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("returnGO: ", (object)this.returnGO), " - returnFunc: "), this.returnFunc));
    }

    public virtual void button1()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "1");
        this.checkCode();
    }

    public virtual void button2()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "2");
        this.checkCode();
    }

    public virtual void button3()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "3");
        this.checkCode();
    }

    public virtual void button4()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "4");
        this.checkCode();
    }

    public virtual void button5()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "5");
        this.checkCode();
    }

    public virtual void button6()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "6");
        this.checkCode();
    }

    public virtual void button7()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "7");
        this.checkCode();
    }

    public virtual void button8()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "8");
        this.checkCode();
    }

    public virtual void button9()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "9");
        this.checkCode();
    }

    public virtual void button0()
    {
        if (this.enableCodeTyping)
            this.codeText.text = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.codeText.text, "0");
        this.checkCode();
    }

    public virtual void buttonClearPressed()
    {
        this.codeText.text = string.Empty;
    }

    public virtual void checkCode()
    {
        if (this.codeText.text != null)
        {
            if (this.codeText.text.Length == this.correctCode.Length)
            {
                this.enableCodeTyping = false;
                if (this.codeText.text == this.correctCode)
                    this.StartCoroutine(this.correctCodeEntered());
                else
                    this.StartCoroutine(this.wrongCodeEntered());
            }
        }
    }

    public virtual System.Collections.IEnumerator correctCodeEntered()
    {
        this.codeBG.color = UnityEngine.Color.green;
        this.codeText.text = "CORRECT";
        yield return (object)new UnityEngine.WaitForSeconds(1f);
        this.codeBG.color = UnityEngine.Color.black;
        if (this.returnGO != null && this.returnFunc != string.Empty)
            this.returnGO.SendMessage(this.returnFunc, (object)true);
        this.closeRequester();
    }

    public virtual System.Collections.IEnumerator wrongCodeEntered()
    {
        this.codeBG.color = UnityEngine.Color.red;
        this.codeText.text = "WRONG";
        yield return (object)new UnityEngine.WaitForSeconds(1f);
        this.codeBG.color = UnityEngine.Color.black;
        this.codeText.text = string.Empty;
        this.enableCodeTyping = true;
    }

    public virtual void buttonClosePressed()
    {
        if (this.returnGO != null && this.returnFunc != string.Empty)
            this.returnGO.SendMessage(this.returnFunc, (object)false);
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
        this.requesterGO.SetActive(false);
    }

    private UnityEngine.GameObject returnGO;
    private string returnFunc;
    private string correctCode;
    private bool enableCodeTyping;
    public UnityEngine.GameObject requesterGO;
    public UILabel headerText;
    public UILabel codeText;
    public UISprite codeBG;

    public virtual void Main()
    { }
}
