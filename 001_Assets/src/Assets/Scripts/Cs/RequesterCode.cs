/*
 * Runs a numeric keypad dialog that asks for a code and reports the outcome through SendMessage.
 * open stores the expected code and the callback, clears the entry and scales the panel in. Each
 * digit button appends to the label while typing is enabled and then calls checkCode. When the
 * entry reaches the code's length, typing is locked and one of two one-second coroutines shows the
 * result: a match calls back with true and closes, and a mismatch clears the entry and unlocks
 * typing. The close button calls back with false instead.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RequesterCode : MonoBehaviour
{
    public RequesterCode()
    {
        this.returnFunc = string.Empty;
        this.correctCode = string.Empty;
        this.enableCodeTyping = true;
    }

    public virtual void open(Hashtable @params)
    {
        if (@params["Header"] != null)
        {
            headerText.text = (string)@params["Header"];
        }
        returnGO = (GameObject)@params["Go"];
        returnFunc = (string)@params["Func"];
        // The expected code's length decides when checkCode compares, so for "1234" nothing is
        // checked until the fourth digit.
        correctCode = (string)@params["Code"];
        this.requesterGO.SetActive(true);
        this.codeText.text = string.Empty;
        this.enableCodeTyping = true;
        // Starts at one tenth scale so the easeOutBack tween grows it to full size with a slight
        // overshoot.
        gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", Vector3.one }, { "time", 0.6f }, { "islocal", true }, { "easetype", "easeOutBack" } });
        print("returnGO: " + returnGO + " - returnFunc: " + returnFunc);
    }

    public virtual void button1()
    {
        if (this.enableCodeTyping)
            codeText.text += "1";
        this.checkCode();
    }

    public virtual void button2()
    {
        if (this.enableCodeTyping)
            codeText.text += "2";
        this.checkCode();
    }

    public virtual void button3()
    {
        if (this.enableCodeTyping)
            codeText.text += "3";
        this.checkCode();
    }

    public virtual void button4()
    {
        if (this.enableCodeTyping)
            codeText.text += "4";
        this.checkCode();
    }

    public virtual void button5()
    {
        if (this.enableCodeTyping)
            codeText.text += "5";
        this.checkCode();
    }

    public virtual void button6()
    {
        if (this.enableCodeTyping)
            codeText.text += "6";
        this.checkCode();
    }

    public virtual void button7()
    {
        if (this.enableCodeTyping)
            codeText.text += "7";
        this.checkCode();
    }

    public virtual void button8()
    {
        if (this.enableCodeTyping)
            codeText.text += "8";
        this.checkCode();
    }

    public virtual void button9()
    {
        if (this.enableCodeTyping)
            codeText.text += "9";
        this.checkCode();
    }

    public virtual void button0()
    {
        if (this.enableCodeTyping)
            codeText.text += "0";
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
            // Compares only at equal length, so entering "1235" for "1234" is rejected on the
            // fourth press as a whole, never digit by digit.
            if (this.codeText.text.Length == this.correctCode.Length)
            {
                // Locking typing here stops digit buttons from appending while the result text is
                // on screen.
                this.enableCodeTyping = false;
                if (this.codeText.text == this.correctCode)
                    this.StartCoroutine(this.correctCodeEntered());
                else
                    this.StartCoroutine(this.wrongCodeEntered());
            }
        }
    }

    public virtual IEnumerator correctCodeEntered()
    {
        this.codeBG.color = Color.green;
        this.codeText.text = "CORRECT";
        // WaitForSeconds uses scaled time, so with Time.timeScale at zero the result text stays
        // and the callback never fires.
        yield return new WaitForSeconds(1f);
        this.codeBG.color = Color.black;
        if (this.returnGO != null && this.returnFunc != string.Empty)
            returnGO.SendMessage(returnFunc, true);
        this.closeRequester();
    }

    public virtual IEnumerator wrongCodeEntered()
    {
        this.codeBG.color = Color.red;
        this.codeText.text = "WRONG";
        yield return new WaitForSeconds(1f);
        this.codeBG.color = Color.black;
        // Clearing the entry and unlocking typing lets the user try again with the dialog still
        // open.
        this.codeText.text = string.Empty;
        this.enableCodeTyping = true;
    }

    public virtual void buttonClosePressed()
    {
        // Reports false so the caller can tell a cancel from a correct entry, which reports true.
        if (this.returnGO != null && this.returnFunc != string.Empty)
            returnGO.SendMessage(returnFunc, false);
        this.closeRequester();
    }

    public virtual void closeRequester()
    {
        // Shrinks back to one tenth, then endCloseRequester deactivates the panel once the tween
        // finishes.
        iTween.ScaleTo(gameObject, new Hashtable() { { "scale", new Vector3(0.1f, 0.1f, 0.1f) }, { "time", 0.3f }, { "islocal", true }, { "easetype", "easeInQuad" }, { "oncompletetarget", gameObject }, { "oncomplete", "endCloseRequester" } });
    }

    public virtual void endCloseRequester()
    {
        this.requesterGO.SetActive(false);
    }

    private GameObject returnGO;
    private string returnFunc;
    private string correctCode;
    private bool enableCodeTyping;
    public GameObject requesterGO;
    public UILabel headerText;
    public UILabel codeText;
    public UISprite codeBG;
}
