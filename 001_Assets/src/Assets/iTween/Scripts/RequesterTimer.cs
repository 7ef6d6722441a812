/*
 * Shows a countdown dialog. open sets the texts, the callback and the start time in seconds taken
 * from "Time", then starts the count. Update subtracts each frame's delta time and redraws the
 * mm:ss label until the time runs out. endTimer then stops counting, sends timerReachedGoal to the
 * caller's method and shrinks the dialog, and the tween's completion hides the dialog and the
 * backdrop. Calling endTimer before expiry reports false, because open resets the flag.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class RequesterTimer : MonoBehaviour
{
    private GameObject returnGO;
    private string returnFunc;

    public GameObject requesterGO;

    public UILabel headerText;
    public UILabel infoText;

    public GameObject blackBG;
    public UILabel timeLabel;

    private float timer;
    /// <summary>
    /// This field is public, so other code can pause the countdown by clearing it. Update does
    /// nothing while it is false.
    /// </summary>
    public bool timerActive;
    private bool timerReachedGoal;

    public RequesterTimer()
    {
        returnFunc = string.Empty;
    }

    public virtual void open(Hashtable @params)
    {
        if (@params["Header"] != null)
        {
            headerText.text = (string)@params["Header"];
        }

        if (@params["Info"] != null)
        {
            infoText.text = (string)@params["Info"];
        }

        this.returnGO = (GameObject)@params["Go"];
        this.returnFunc = (string)@params["Func"];

        requesterGO.SetActive(true);

        // Convert.ToSingle accepts any numeric value. A missing "Time" converts to 0, so the timer
        // ends on the first Update.
        timer = Convert.ToSingle(@params["Time"]);
        timerActive = true;
        timerReachedGoal = false;

        if (@params["BG"] != null)
        {
            blackBG.SetActive(true);
        }
        else
        {
            blackBG.SetActive(false);
        }

        GameObject dialogBG = GameObject.Find("RequesterTimer/Sprite-BG");

        if (@params["Width"] != null && dialogBG != null)
        {
            dialogBG.GetComponent<UISprite>().width = (int)@params["Width"];
        }

        if (@params["Height"] != null && dialogBG != null)
        {
            dialogBG.GetComponent<UISprite>().height = (int)@params["Height"];
        }

        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
    }

    public virtual void Update()
    {
        if (timerActive)
        {
            timer -= Time.deltaTime;
            // The label is not redrawn on the final frame, so it keeps the last value shown before
            // zero.
            if (timer <= 0)
            {
                timerReachedGoal = true;
                endTimer();
            }
            else
            {
                setTimeLabel();
            }
        }
    }

    public virtual void endTimer()
    {
        timerActive = false;
        if (returnGO != null && returnFunc != string.Empty)
        {
            returnGO.SendMessage(returnFunc, timerReachedGoal);
        }

        closeRequester();
    }

    public virtual void closeRequester()
    {
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        blackBG.SetActive(false);
        requesterGO.SetActive(false);
    }

    public virtual void setTimeLabel()
    {
        // Floor drops the fraction, so 125.7 seconds gives 125, which splits into 2 minutes and 5
        // seconds and is shown as "02:05". Minutes of 100 or more print all their digits.
        int totalSec = (int)Mathf.Floor(timer);
        int totalMin = totalSec / 60;

        string curLabel = null;

        totalSec -= 60 * totalMin;

        if (totalMin < 10)
        {
            curLabel = "0" + totalMin + ":";
        }
        else
        {
            curLabel = totalMin + ":";
        }

        if (totalSec < 10)
        {
            curLabel += "0" + totalSec;
        }
        else
        {
            curLabel += totalSec;
        }

        timeLabel.text = curLabel;
    }
}
