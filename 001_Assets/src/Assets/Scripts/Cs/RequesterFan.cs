/*
 * Opens a panel by growing it from one tenth scale to full size. Closing shrinks it back, and
 * requesterGO is deactivated when that tween completes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RequesterFan : MonoBehaviour
{
    public virtual void open()
    {
        this.requesterGO.SetActive(true);
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
    }

    public virtual void closeRequester()
    {
        // endCloseRequester runs from this tween's completion callback, after the 0.3 second
        // shrink.
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        this.requesterGO.SetActive(false);
    }

    public GameObject requesterGO;
}
