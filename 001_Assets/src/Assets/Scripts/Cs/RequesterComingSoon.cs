using System;

[Serializable]
public class RequesterComingSoon : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    { }

    public virtual void open()
    {
        this.requesterGO.SetActive(true);
        this.page1.SetActive(true);
        this.page2.SetActive(true);
        ((UIPanel)this.page1.GetComponent(typeof(UIPanel))).alpha = 1f;
        ((UIPanel)this.page2.GetComponent(typeof(UIPanel))).alpha = 0f;
        this.page2.SetActive(false);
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
        this.activePanel = this.page1;
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"from", (object)1f);
        hash.Add((object)"to", (object)0f);
        hash.Add((object)"time", (object)0.5f);
        hash.Add((object)"onupdate", (object)"updateValue");
        hash.Add((object)"oncomplete", (object)"tweenPage1Done");
        hash.Add((object)"easetype", (object)"easeOutQuad");
        iTween.ValueTo(target, (System.Collections.Hashtable)hash);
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
        if (!this.submitted)
            UnityEngine.GameObject.Find("Panel-RequesterFan").SendMessage("open");
    }

    public virtual void sendButtonPressed(string val)
    {
        UnityEngine.Debug.Log((object)Boo.Lang.Runtime.RuntimeServices.op_Addition("SendButtonPressed with value: ", val));
        this.submitted = true;
        this.closeRequester();
    }

    public virtual void tweenPage1Done()
    {
        UnityEngine.Debug.Log((object)"Page1 Tween done");
        this.page1.SetActive(false);
        this.page2.SetActive(true);
        this.activePanel = this.page2;
        UnityEngine.GameObject target = ((UnityEngine.Component)this).gameObject;
        Boo.Lang.Hash hash = new Boo.Lang.Hash();
        hash.Add((object)"from", (object)0f);
        hash.Add((object)"to", (object)1f);
        hash.Add((object)"time", (object)0.5f);
        hash.Add((object)"onupdate", (object)"updateValue");
        hash.Add((object)"easetype", (object)"easeInQuad");
        iTween.ValueTo(target, (System.Collections.Hashtable)hash);
    }

    public virtual void updateValue(float val)
    {
        ((UIPanel)this.activePanel.GetComponent(typeof(UIPanel))).alpha = val;
    }

    public UnityEngine.GameObject requesterGO;
    public UnityEngine.GameObject page1;
    public UnityEngine.GameObject page2;
    private UnityEngine.GameObject activePanel;
    private bool submitted;

    public virtual void Main()
    { }
}
