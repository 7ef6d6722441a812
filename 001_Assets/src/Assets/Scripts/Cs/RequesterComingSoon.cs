/*
 * Shows a two-page dialog that cross-fades from the first page to the second. After closing, it
 * opens the panel named Panel-RequesterFan unless the user has submitted. Both fades run
 * iTween.ValueTo, whose onupdate calls updateValue with the current alpha. activePanel tells
 * updateValue which page to fade, so it must be set before each tween starts.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RequesterComingSoon : MonoBehaviour
{
    public virtual void Start()
    { }

    public virtual void open()
    {
        this.requesterGO.SetActive(true);
        this.page1.SetActive(true);
        this.page2.SetActive(true);
        this.page1.GetComponent<UIPanel>().alpha = 1f;
        // The second page starts fully transparent and inactive so it can fade in after the first
        // fades out.
        this.page2.GetComponent<UIPanel>().alpha = 0f;
        this.page2.SetActive(false);
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
    }

    public virtual void buttonOKPressed()
    {
        this.activePanel = this.page1;
        // On completion tweenPage1Done deactivates the first page, activates the second and starts
        // its fade-in.
        iTween.ValueTo(gameObject, new Hashtable() { { "from", 1f }, { "to", 0f }, { "time", 0.5f }, { "onupdate", "updateValue" }, { "oncomplete", "tweenPage1Done" }, { "easetype", "easeOutQuad" } });
    }

    public virtual void closeRequester()
    {
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        this.requesterGO.SetActive(false);
        // submitted is not cleared in open, so after one submission every later close also skips
        // the follow-up panel.
        if (!this.submitted)
            GameObject.Find("Panel-RequesterFan").SendMessage("open");
    }

    public virtual void sendButtonPressed(string val)
    {
        Debug.Log("SendButtonPressed with value: " + val);
        this.submitted = true;
        this.closeRequester();
    }

    public virtual void tweenPage1Done()
    {
        Debug.Log("Page1 Tween done");
        this.page1.SetActive(false);
        this.page2.SetActive(true);
        this.activePanel = this.page2;
        iTween.ValueTo(gameObject, new Hashtable() { { "from", 0f }, { "to", 1f }, { "time", 0.5f }, { "onupdate", "updateValue" }, { "easetype", "easeInQuad" } });
    }

    public virtual void updateValue(float val)
    {
        this.activePanel.GetComponent<UIPanel>().alpha = val;
    }

    public GameObject requesterGO;
    public GameObject page1;
    public GameObject page2;
    private GameObject activePanel;
    private bool submitted;
}
