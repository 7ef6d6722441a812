/*
 * Slides this panel between x=-140 and x=0 with an iTween move, and on each call decides whether
 * the rate button is visible. The share button asks GameFunctions for a native share. The fb, tw
 * and sms buttons only log their action name.
 */
using UnityEngine;
using System.Collections;

public class SocialPanel : MonoBehaviour
{
    public GameObject rateBtn;
    public UISprite shareSprite;

    public virtual void Start()
    {
    }

    public virtual void share()
    {
        GameObject.Find("GameFunctions").SendMessage("openNativeShare");
    }

    public virtual void fbButton()
    {
        doAction("fbButton");
    }

    public virtual void twButton()
    {
        doAction("twButton");
    }

    public virtual void smsButton()
    {
        doAction("smsButton");
    }

    public virtual void doAction(string action)
    {
        Debug.Log("Action=" + action);
    }

    public virtual void showHideSocial(bool show)
    {
        bool showRate = false;
        // The rate button appears only when both keys exist, Level is above 5 and boot is above 1.
        // For example, Level 6 with boot 2 shows it, while Level 5 hides it.
        if (PlayerPrefs.HasKey("Level") && PlayerPrefs.HasKey("boot") && PlayerPrefs.GetInt("Level") > 5 && PlayerPrefs.GetInt("boot") > 1)
        {
            showRate = true;
        }
        if (showRate)
        {
            this.rateBtn.SetActive(true);
        }
        else
        {
            this.rateBtn.SetActive(false);
        }
        if (show)
        {
            Vector3 localPosition = gameObject.transform.localPosition;
            // Showing first snaps the panel to x=-140, so the 0.8 s slide starts from the hidden
            // position each time. Hiding tweens from wherever the panel currently is.
            localPosition.x = -140;
            gameObject.transform.localPosition = localPosition;
            iTween.MoveTo(gameObject, new Hashtable
            {
                {
                    "x",
                    0
                },
                {
                    "time",
                    0.8f
                },
                {
                    "islocal",
                    true
                },
                {
                    "easetype",
                    "easeOutQuad"
                }
            });
        }
        else
        {
            iTween.MoveTo(gameObject, new Hashtable
            {
                {
                    "x",
                    -140
                },
                {
                    "time",
                    0.8f
                },
                {
                    "islocal",
                    true
                },
                {
                    "easetype",
                    "easeInQuad"
                }
            });
        }
    }
}
