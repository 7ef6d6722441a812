using System;

[Serializable]
public class RequesterFan : UnityEngine.MonoBehaviour
{
    public virtual void open()
    {
        this.requesterGO.SetActive(true);
        ((UnityEngine.Component)this).gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(((UnityEngine.Component)this).gameObject, new System.Collections.Hashtable() { { "scale", UnityEngine.Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
    }

    public virtual void closeRequester()
    {
        iTween.ScaleTo(((UnityEngine.Component)this).gameObject, new System.Collections.Hashtable() { { "scale", new UnityEngine.Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", ((UnityEngine.Component)this).gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        this.requesterGO.SetActive(false);
    }

    public UnityEngine.GameObject requesterGO;

    public virtual void Main()
    { }
}
