/*
 * Opens share pages through the system's URL handler: Facebook gets the Android store link plus
 * the share text, Twitter gets only the text, and mail gets the game name as subject and the text
 * as body. Each part is escaped with Uri.EscapeDataString, so spaces, ampersands and the text's
 * newlines survive inside the query. Every call finds the GameFunctions object by name again and
 * rebuilds the links from its fields. fbFan and twFan first ask the fan requester to close, then
 * share the same way.
 */
using System;
using UnityEngine;

// The "tsFacebook" object's sharing by web address: Social (openNativeShare) and
// ComingSoon (comingSoonButton) on the same object answer the rest of its messages.
public class tsFacebook : MonoBehaviour
{
    public virtual void fbButton()
    {
        // The link goes in u and the text in quote, and the text carries the Android link again,
        // so the link appears twice.
        Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(androidLink()) + "&quote=" + Uri.EscapeDataString(shareText()));
    }

    public virtual void twButton()
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(shareText()));
    }

    public virtual void sendEmail()
    {
        Application.OpenURL("mailto:?subject=" + Uri.EscapeDataString(gameFunctions().gameName) + "&body=" + Uri.EscapeDataString(shareText()));
    }

    public virtual void fbFan()
    {
        closeFan();
        fbButton();
    }

    public virtual void twFan()
    {
        closeFan();
        twButton();
    }

    public virtual void closeFan()
    {
        // GameObject.Find returns null for an absent or inactive object, so the close message is
        // skipped rather than sent to nothing.
        GameObject requester = GameObject.Find("Panel-RequesterFan");
        if (requester != null)
        {
            requester.SendMessage("closeRequester");
        }
    }

    // The share text as Social builds it.
    private string shareText()
    {
        GameFunctions functions = gameFunctions();
        string iosLink = "https://itunes.apple.com/app/id" + functions.iTunesID;
        // An empty bitly field falls back to the App Store address built from iTunesID.
        if (functions.bitlyIOS != string.Empty)
        {
            iosLink = functions.bitlyIOS;
        }
        return "Check out this game: '" + functions.gameName + "'\n\nAndroid: " + androidLink() + "\niPhone/iPad: " + iosLink;
    }

    private string androidLink()
    {
        GameFunctions functions = gameFunctions();
        if (functions.bitlyAndroid != string.Empty)
        {
            return functions.bitlyAndroid;
        }
        return "https://play.google.com/store/apps/details?id=" + functions.androidID;
    }

    private GameFunctions gameFunctions()
    {
        // The object must exist and be active by that exact name, or Find gives null and
        // GetComponent cannot be called on it.
        return GameObject.Find("GameFunctions").GetComponent<GameFunctions>();
    }
}
