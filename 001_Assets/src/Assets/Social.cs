/*
 * Builds a share message in Start from the game name and store links read from the GameFunctions
 * object's component, then openNativeShare sends it through SunShineNativeShare either as text
 * alone or attached to a PNG copy of sharePic. The rate and more-games buttons only forward a
 * message to that same object. Start must run before openNativeShare, which is a coroutine and so
 * must be run with StartCoroutine.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class Social : MonoBehaviour
{
	public Texture2D sharePic;

	private string socialMessage;

	private GameObject gameFunctions;

	public ShareMode shareMode;

	public virtual void Start()
	{
		gameFunctions = GameObject.Find("GameFunctions");
		string androidLink = "https://play.google.com/store/apps/details?id=" + gameFunctions.GetComponent<GameFunctions>().androidID;
		string iosLink = "https://itunes.apple.com/app/id" + gameFunctions.GetComponent<GameFunctions>().iTunesID;
		// A non-empty short link replaces the store link built above; an empty field keeps the
		// default link.
		if (gameFunctions.GetComponent<GameFunctions>().bitlyAndroid != string.Empty)
		{
			androidLink = gameFunctions.GetComponent<GameFunctions>().bitlyAndroid;
		}
		if (gameFunctions.GetComponent<GameFunctions>().bitlyIOS != string.Empty)
		{
			iosLink = gameFunctions.GetComponent<GameFunctions>().bitlyIOS;
		}
		socialMessage = "Check out this game: '" + gameFunctions.GetComponent<GameFunctions>().gameName + "'\n\nAndroid: " + androidLink + "\niPhone/iPad: " + iosLink;
	}

	public virtual IEnumerator openNativeShare()
	{
		Analytics.CustomEvent("Share-PressedShareButton");
		if (shareMode == ShareMode.Text)
		{
			SunShineNativeShare.ShareText(socialMessage, string.Empty + GameObject.Find("GameFunctions").GetComponent<GameFunctions>().gameName);
		}
		else
		{
			// Copies sharePic into a new ARGB32 texture so it can be encoded as PNG; GetPixels
			// needs the source texture to be readable.
			Texture2D newTexture = new Texture2D(sharePic.width, sharePic.height, TextureFormat.ARGB32, false);
			newTexture.SetPixels(0, 0, sharePic.width, sharePic.height, sharePic.GetPixels());
			newTexture.Apply();
			byte[] bytes = newTexture.EncodeToPNG();
			Destroy(newTexture);
			// The file is overwritten on each share, so only one picture is kept on disk.
			string destination = Application.persistentDataPath + "/SharePicture.png";
			File.WriteAllBytes(destination, bytes);
			yield return new WaitForSeconds(0.5f);
			SunShineNativeShare.ShareSingleFile(destination, SunShineNativeShare.TYPE_IMAGE, socialMessage, string.Empty + GameObject.Find("GameFunctions").GetComponent<GameFunctions>().gameName);
		}
	}

	public virtual void rateButton()
	{
		GameObject.Find("GameFunctions").SendMessage("rateButtonPressed");
	}

	public virtual void moreGames()
	{
		GameObject.Find("GameFunctions").SendMessage("showOtherGames");
	}
}
