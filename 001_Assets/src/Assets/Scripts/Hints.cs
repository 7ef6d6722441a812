/*
 * Keeps the player's hint count in ObscuredPrefs under key "h" and drives the hint, purchase and
 * loading panels by moving them between y=0 (shown) and y=-5000 (hidden). A request flows from
 * helperClicked to either the requester panel or the purchase panel. Confirming calls
 * hintsRequesterYes, which tells the scene's GUI object to show the hint and spends one. While a
 * panel is open, the scene's finger-gesture object is disabled; that object is looked up again
 * after every scene load. Purchases start by sending BuyProductID to this same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class Hints : MonoBehaviour
{
    public int hints;
    public GameObject fingerGestures;
    [System.NonSerialized]
    public static GameObject myHintButton;
    /// <summary>
    /// Parameter of the last hint that was paid for. In the Prison scene, asking for that same
    /// parameter again shows the hint without spending one.
    /// </summary>
    private string lastHint;
    /// <summary>
    /// Parameter of the pending request. It is copied to lastHint only when a hint is spent.
    /// </summary>
    private string askHint;
    /// <summary>
    /// Whether the pending request costs a hint. helperClicked sets it and hintsRequesterYes reads
    /// it.
    /// </summary>
    private bool use1Hint;

    public Hints()
    {
        this.lastHint = string.Empty;
        this.askHint = string.Empty;
        this.use1Hint = true;
    }

    public virtual IEnumerator Start()
    {
        // Without a stored key, the count keeps its Inspector value.
        if (ObscuredPrefs.HasKey("h"))
        {
            this.hints = ObscuredPrefs.GetInt("h");
        }
        yield return new WaitForSeconds(1f);
        myHintButton = GameObject.Find("Panel-Hints");
    }

    public virtual void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled component gets no scene-load
        // callbacks.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public virtual void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public virtual void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Prison names its gesture object with a "!!" prefix and other scenes use "_". If neither
        // object exists, the field becomes null and setFingerGestures does nothing.
        if (scene.name == "Prison")
        {
            this.fingerGestures = GameObject.Find("!!FingerGestureObj");
        }
        else
        {
            this.fingerGestures = GameObject.Find("_FingerGestureObj");
        }
    }

    public virtual void showHidePurchase(bool show)
    {
        GameObject purchasePanel = GameObject.Find("Panel-Purchase");
        if (show)
        {
            Vector3 localPosition = purchasePanel.transform.localPosition;
            localPosition.y = 0;
            purchasePanel.transform.localPosition = localPosition;
            setFingerGestures(false);
            return;
        }
        Vector3 localPosition2 = purchasePanel.transform.localPosition;
        localPosition2.y = -5000;
        purchasePanel.transform.localPosition = localPosition2;
        setFingerGestures(true);
    }

    public virtual void hints2()
    {
        // The purchase request goes to BuyProductID on this same GameObject. The panel closes
        // right after the request, without waiting for any result.
        base.gameObject.SendMessage("BuyProductID", "com.dormeza.escape.2hints");
        afterInitPurchase();
    }

    public virtual void hints5()
    {
        base.gameObject.SendMessage("BuyProductID", "com.dormeza.escape.5hints");
        afterInitPurchase();
    }

    public virtual void afterInitPurchase()
    {
        showHidePurchase(false);
    }

    /// <summary>
    /// Credits the bought hints, asks GleyAdsController (if present) to disable ads, then opens the
    /// requester with the new count.
    /// </summary>
    public virtual void updateHints(int hintsPurchased)
    {
        addHints(hintsPurchased);
        GameObject adsController = GameObject.Find("GleyAdsController");
        if (adsController != null)
        {
            adsController.SendMessage("disableAds");
        }
        showHintsRequester();
    }

    public virtual void addHints(int num)
    {
        // Every change is saved at once, so the count survives a restart.
        this.hints += num;
        ObscuredPrefs.SetInt("h", this.hints);
        ObscuredPrefs.Save();
    }

    public virtual void hintsPurchased(string purchaseItem)
    {
    }

    public virtual void fbButton()
    {
        GameObject.Find("tsFacebook").SendMessage("fbButton");
        showHidePurchase(false);
    }

    public virtual void twButton()
    {
        GameObject.Find("tsFacebook").SendMessage("twButton");
        showHidePurchase(false);
    }

    public virtual IEnumerator showHideHelper(bool show)
    {
        GameObject panelHints = GameObject.Find("Panel-Hints");
        // Showing waits one frame at a time while a level is still loading; hiding happens at
        // once.
        if (show)
        {
            while (Application.isLoadingLevel)
            {
                yield return null;
            }
            Vector3 localPosition = panelHints.transform.localPosition;
            localPosition.y = 0;
            panelHints.transform.localPosition = localPosition;
        }
        else
        {
            Vector3 localPosition = panelHints.transform.localPosition;
            localPosition.y = -5000;
            panelHints.transform.localPosition = localPosition;
        }
    }

    public virtual void helperClicked(string param)
    {
        // Clicks made during a level load are ignored.
        if (!Application.isLoadingLevel)
        {
            this.use1Hint = true;
            // Example: in Prison, asking for "A" right after paying for "A" sets use1Hint false
            // and goes straight to hintsRequesterYes, so the hint is shown again for free. Any
            // other parameter or scene costs a hint.
            if (SceneManager.GetActiveScene().name == "Prison" && param == this.lastHint)
            {
                this.use1Hint = false;
            }
            this.askHint = param;
            if (this.use1Hint)
            {
                // With no hints left, the purchase panel opens instead; askHint is still recorded.
                if (this.hints > 0)
                {
                    showHintsRequester();
                }
                else
                {
                    showHidePurchase(true);
                }
            }
            else
            {
                hintsRequesterYes();
            }
        }
    }

    public virtual void showHintsRequester()
    {
        GameObject requester = GameObject.Find("Panel-HintsRequester");
        Vector3 localPosition = requester.transform.localPosition;
        localPosition.y = 0;
        requester.transform.localPosition = localPosition;
        // Plural wording, e.g. a count of 3 reads "You have 3 hints". A count of exactly one gets
        // its own wording below.
        string myText = "You have " + this.hints + " hints\nDo you\nwant to use one now?";
        if (this.hints == 1)
        {
            myText = "You have one hint\nDo you\nwant to use it now?";
        }
        setLabelText("Label-HintsRequester", myText);
        setFingerGestures(false);
    }

    public virtual void closeHintsRequester()
    {
        GameObject requester = GameObject.Find("Panel-HintsRequester");
        Vector3 localPosition = requester.transform.localPosition;
        localPosition.y = -5000;
        requester.transform.localPosition = localPosition;
        setFingerGestures(true);
    }

    public virtual void hintsRequesterYes()
    {
        // The hint itself is shown by the scene's GUI object: !!initGUI in Prison and _GUI
        // elsewhere.
        if (SceneManager.GetActiveScene().name == "Prison")
        {
            GameObject.Find("!!initGUI").SendMessage("tsShowHint");
        }
        else
        {
            GameObject.Find("_GUI").SendMessage("tsShowHint");
        }
        // Free repeats leave both lastHint and the count unchanged.
        if (this.use1Hint)
        {
            this.lastHint = this.askHint;
            this.hints--;
            ObscuredPrefs.SetInt("h", this.hints);
            ObscuredPrefs.Save();
        }
        closeHintsRequester();
    }

    public virtual void hintsRequesterNo()
    {
        Debug.Log("hintsRequesterNo");
        closeHintsRequester();
    }

    public virtual IEnumerator loading(int lev)
    {
        GameObject panelLoading = GameObject.Find("Panel-loading");
        Vector3 localPosition = panelLoading.transform.localPosition;
        localPosition.y = 0;
        panelLoading.transform.localPosition = localPosition;
        float mytimer = Time.realtimeSinceStartup + 3f;
        while (SceneManager.GetActiveScene().buildIndex == lev)
        {
            yield return new WaitForSeconds(0.2f);
            if (!(Time.realtimeSinceStartup <= mytimer))
            {
                // Setting lev to 9999 ends the loop on timeout, as long as no scene has that build
                // index. realtimeSinceStartup keeps the timeout independent of timeScale.
                lev = 9999;
            }
        }
        iTween.MoveTo(panelLoading, new Hashtable
        {
            {
                "y",
                -1000
            },
            {
                "time",
                2f
            },
            {
                "islocal",
                true
            },
            {
                "easetype",
                "easeoutcubic"
            }
        });
        // The extra half second lets the 2 s tween finish before the panel jumps to its hidden
        // position.
        yield return new WaitForSeconds(2.5f);
        Vector3 localPosition2 = GameObject.Find("Panel-loading").transform.localPosition;
        localPosition2.y = -5000;
        GameObject.Find("Panel-loading").transform.localPosition = localPosition2;
    }

    public virtual void prisonIntro()
    {
        // The ghf flag in PlayerPrefs limits this bonus hint to once while that key exists, while
        // the count itself lives in ObscuredPrefs.
        if (!PlayerPrefs.HasKey("ghf"))
        {
            PlayerPrefs.SetInt("ghf", 1);
            this.hints++;
            ObscuredPrefs.SetInt("h", this.hints);
            ObscuredPrefs.Save();
        }
        GameObject intro = GameObject.Find("Panel-PrisonIntro");
        Vector3 localPosition = intro.transform.localPosition;
        localPosition.y = 0;
        intro.transform.localPosition = localPosition;
        // The intro starts at a tenth of its size and grows to full size over 1 s with an
        // overshooting ease.
        intro.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
        iTween.ScaleTo(intro, new Hashtable
        {
            {
                "x",
                1
            },
            {
                "y",
                1
            },
            {
                "time",
                1f
            },
            {
                "islocal",
                true
            },
            {
                "easetype",
                "easeoutback"
            }
        });
    }

    public virtual void exitPrisonIntro()
    {
        GameObject intro = GameObject.Find("Panel-PrisonIntro");
        Vector3 localPosition = intro.transform.localPosition;
        localPosition.y = -5000;
        intro.transform.localPosition = localPosition;
    }

    public virtual void disableBanner()
    {
    }

    public virtual void setFingerGestures(bool enable)
    {
        // The null check lets panels open in scenes that have no gesture object.
        if (this.fingerGestures != null)
        {
            this.fingerGestures.SetActive(enable);
        }
    }

    public virtual void hintsClose()
    {
        showHidePurchase(false);
        closeHintsRequester();
    }

    public virtual void setLabelText(string objectName, string myText)
    {
        UILabel label = GameObject.Find(objectName).GetComponent("UILabel") as UILabel;
        label.text = myText;
    }
}
