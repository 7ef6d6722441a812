/*
 * Persistent helper that other scripts call for store links, price labels, date arithmetic,
 * saved-data resets and analytics events. Start keeps its object alive across scene loads. When
 * androidSameAsAbove is set, Start also copies bundleIdentifier into androidID, which
 * rateButtonPressed builds its link from. The static price strings are shared state:
 * setPriceLabels copies them into the purchase labels and the yacht panel labels, and YachtAd
 * treats the default "GET IT" as meaning no promo price.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;

[Serializable]
public class GameFunctions : MonoBehaviour
{
	//*** FILL IN THIS INFO FOR EACH GAME ***
	
	//Same as Bundle Info from iTunes
	public string bundleIdentifier = string.Empty; 
	
	/// <summary>
	/// When true, Start overwrites androidID with bundleIdentifier, so any androidID typed in the
	/// inspector is replaced.
	/// </summary>
	public bool androidSameAsAbove = true;
	
	//Same as Package Name
	public string androidID = string.Empty;
	
	public string iTunesID = string.Empty;

	//Name of Game (not including 'Escape' and lower case)
	public string gameName = string.Empty;
	
	public string bitlyAndroid = string.Empty;
	
	public string bitlyIOS = string.Empty;
	
	public bool isAmasonStore;

	// Assign to these items from iTunes store
	[NonSerialized]
	public static string price2Hints = "GET IT";
	[NonSerialized]
	public static string price5Hints = "GET IT";
	[NonSerialized]
	public static string priceYacht = "GET IT";
	[NonSerialized]
	public static string priceYachtPromo = "GET IT";
	[NonSerialized]
	public static string removeads = "GET IT";
	
	public virtual void  Start (){
		DontDestroyOnLoad(gameObject);

		if(androidSameAsAbove)
			androidID = bundleIdentifier;
	}
	
	/// <summary>
	/// Each label is looked up by its full hierarchy path and skipped if absent; a found yacht
	/// panel must carry a YachtAd component with both labels assigned.
	/// </summary>
	public virtual void  setPriceLabels (){
		GameObject prices = null;

		prices = GameObject.Find("Panel-Purchase/Button-2Hints/Price/Label-Price");
		if(prices!=null)
			prices.GetComponent<UILabel>().text  = removeLineBreak(price2Hints);

		prices = GameObject.Find("Panel-Purchase/Button-5Hints/Price/Label-Price");
		if(prices!=null)
			prices.GetComponent<UILabel>().text  = removeLineBreak(price5Hints);

		prices = GameObject.Find("Panel-MainMenuYachtAds");
		if(prices!=null){
			UILabel priceLabel;
			priceLabel = prices.GetComponent<YachtAd>().yachtPrice;
			priceLabel.text = removeLineBreak(priceYacht);
			priceLabel = prices.GetComponent<YachtAd>().promoPrice;
			priceLabel.text = removeLineBreak(priceYachtPromo);
		}
	}
	
	/// <summary>
	/// Builds a copy one character at a time, turning each character with code 160 into an ordinary
	/// space and keeping all others, so the length is unchanged.
	/// </summary>
	public virtual string removeLineBreak ( string priceItem  ){
		int idx = 0;
		int charCode = 0;
		string toParse = null;
		toParse = priceItem;
		priceItem = string.Empty;
		for(idx = 0; idx < toParse.Length; idx++){
			charCode = toParse[idx];
			if(charCode == 160){
				priceItem = priceItem +  " ";
				continue;
			}
			priceItem = priceItem +  toParse[idx];
		}
		return priceItem;
	}
	
	public virtual void  showOtherGames (){
		Application.OpenURL("http://play.google.com/store/apps/dev?id=0000000000000000000");
	}
	
	public virtual void  rateButtonPressed (){
		Application.OpenURL("market://details?id="+androidID);
	}
	
	/// <summary>
	/// Seconds elapsed since the given local date and time, negative while that moment is still
	/// ahead. Example: a start one hour ago gives about 3600.
	/// </summary>
	public virtual int timeFromStartDate ( int year , int month , int day , int hour , int minutes  ){
		var startDateTXT = new DateTime(year,month,day,hour,minutes,0,DateTimeKind.Local);
		return UnityScript.Lang.UnityBuiltins.parseInt((System.DateTime.Now - startDateTXT).TotalSeconds);
	}
	
	/// <summary>
	/// Counterpart of timeFromStartDate: seconds left until the given local moment, negative once
	/// it has passed.
	/// </summary>
	public virtual int timeToExpiredDate ( int year , int month , int day , int hour , int minutes  ){
		var expiresDateTXT = new DateTime(year,month,day,hour,minutes,0,DateTimeKind.Local);
		return UnityScript.Lang.UnityBuiltins.parseInt((expiresDateTXT - System.DateTime.Now).TotalSeconds);
	}
	
	/// <summary>
	/// Snapshots the listed integer keys, using -1 for an absent key, wipes all saved data, then
	/// writes back only the captured values above -1. A stored value of -1 or lower is therefore
	/// dropped like a missing key. Example: h = 3 survives, while a key never set stays unset.
	/// </summary>
	public virtual void  resetPlayerPrefs (){
		
		//Prison & Yacht
		var claimedgift = -1;		
		var boot = -1;
		var gamenewsShowCount = -1;
		var h = -1;	// Hints

		//ADC prefs
		var mEnable_AdC = -1;
		var AdCDownloadStop = -1;		

		var socialPostCount = -1;
		var showInstructions = -1;


		// Prison & Yacht  
		if(PlayerPrefs.HasKey("showInstructions")) 
			showInstructions = PlayerPrefs.GetInt("showInstructions");
		if(PlayerPrefs.HasKey("socialPostCount")) 
			socialPostCount = PlayerPrefs.GetInt("socialPostCount");
			
		
		//ADC prefs
		if(PlayerPrefs.HasKey("AdCDownloadStop")) 
			AdCDownloadStop = PlayerPrefs.GetInt("AdCDownloadStop");
		if(PlayerPrefs.HasKey("mEnable_AdC")) 
			mEnable_AdC = PlayerPrefs.GetInt("mEnable_AdC");
		if(PlayerPrefs.HasKey("NotifyGift")) 
			claimedgift = PlayerPrefs.GetInt("NotifyGift");
		if(PlayerPrefs.HasKey("boot")) 
			boot = PlayerPrefs.GetInt("boot");
		if(PlayerPrefs.HasKey("gamenewsshow")) 
			gamenewsShowCount = PlayerPrefs.GetInt("gamenewsshow");	
		if(PlayerPrefs.HasKey("h")) 
			h = PlayerPrefs.GetInt("h");	
		
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		
		
		//Prison & Yacht
		if(showInstructions>-1)
			PlayerPrefs.SetInt("showInstructions",showInstructions);
		if(socialPostCount>-1)
			PlayerPrefs.SetInt("socialPostCount",socialPostCount);
			
		
		//ADC prefs
		if(AdCDownloadStop>-1)
			PlayerPrefs.SetInt("AdCDownloadStop",AdCDownloadStop);
		if(mEnable_AdC>-1)
			PlayerPrefs.SetInt("mEnable_AdC",mEnable_AdC);
		if(claimedgift>-1)
			PlayerPrefs.SetInt("NotifyGift",claimedgift);	
		if(boot>-1)
			PlayerPrefs.SetInt("boot",boot);
		if(gamenewsShowCount>-1)
			PlayerPrefs.SetInt("gamenewsshow",gamenewsShowCount);
		if(h>-1)
			PlayerPrefs.SetInt("h",h);	
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Maps the level to an event name: 0 sends TutorialComplete, 99 sends PrisonComplete, and any
	/// other value such as 5 sends LevelComplete_5.
	/// </summary>
	public virtual void  registerFlurry ( int lvl  ){
			
		string eventName = "LevelComplete_" + lvl;
		
		if(lvl == 0)
			eventName = "TutorialComplete";
		if(lvl == 99)
			eventName = "PrisonComplete";
		
		Analytics.CustomEvent(eventName);
	}
	
	public virtual void  registerFlurryNormal ( string eventName  ){
		Analytics.CustomEvent(eventName);
	}
}
