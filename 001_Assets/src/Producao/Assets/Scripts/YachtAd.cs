/*
 * Drives the yacht upsell: a small main-menu ad slides in, tapping it grows a large ad, and buying
 * or closing shrinks it again. The purchase is stored in ObscuredPrefs under "size" as the screen
 * area plus 1000, and each check compares that stored number with the current width times height
 * plus 1000. iTween completion callbacks, endShowBigAd and endCloseBigAd, finish each transition.
 * lockMMClick blocks a second open until showMMAd clears it, and prisonGameOverActive makes
 * closing return to the game-over flow instead of the main menu.
 */
using System;
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class YachtAd : MonoBehaviour
{
	public GameObject yachtBigAd;
	public GameObject yachtBigAdNoClick;
	public GameObject yachtMMAd;
	public UILabel yachtPrice;
	public GameObject restorePurchasesBtn;
	public GameObject closeButton;
	public GameObject playButton;

	public GameObject promoPriceGO;
	public UILabel promoPrice;
	public GameObject promoBannerMM;
	private bool promoActive = false; 

	private bool lockMMClick = false;

	private GameObject GameNewsIcon;
	private GameObject fingerGestures;

	private bool prisonGameOverActive;

	private bool tryingToPurchaseYacht = false;

	public virtual void  Start (){
		
		int prem = Screen.width * Screen.height;
		int premCompare = prem;

		int y = -220;
		Vector3 mmPos = yachtMMAd.transform.localPosition;
		mmPos.y = y;
		yachtMMAd.transform.localPosition = mmPos;
		
		// On first run this stores the bare screen area, which cannot equal area plus 1000 and so
		// reads as not purchased.
		if(ObscuredPrefs.HasKey("size"))
			prem = ObscuredPrefs.GetInt("size");
		else
		{ 
			ObscuredPrefs.SetInt("size",prem); 
			ObscuredPrefs.Save(); 
		}
		
		fingerGestures = GameObject.Find("FingerGestures");
		
		//iPhone
		if((float)Screen.width / Screen.height < 1.4f)
		{
			//Adjust close button
			int x = 390;
			// Screens narrower than 1.4 width/height (1024x768 gives 1.33) get the close button
			// moved to x 390.
			Vector3 tempPos = closeButton.transform.localPosition;
			tempPos.x = x;
			closeButton.transform.localPosition = tempPos;
		}

		// Example: at 1136x640 the area is 727040, so only a stored 728040 shows the play button.
		if(prem==premCompare+1000)
			playButton.SetActive(true);
		else
			playButton.SetActive(false);
	}

	/// <summary>
	/// A recorded purchase skips the ad and loads the yacht scene; otherwise the big ad opens only
	/// when not already locked. Both paths reset the timed ads timer.
	/// </summary>
	public virtual void  showBigAd (){		
		int prem = ObscuredPrefs.GetInt("size");
		int premCompare = Screen.height * Screen.width;

		if(prem==premCompare+1000)
		{
			//Jump right to yacht scene
			loadYacht();
		}
		else
		{
			if(!lockMMClick)
			{
				fingerGestures.SetActive(false);

				lockMMClick = true;
				yachtMMAd.SetActive(false);		
				yachtBigAdNoClick.SetActive(false);

				yachtBigAd.SetActive(true);
				yachtBigAd.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				iTween.ScaleTo(yachtBigAd, iTween.Hash("scale",Vector3.one,"time",0.6f,"islocal",true,"easetype","easeOutBack", "oncompletetarget",gameObject,"oncomplete","endShowBigAd"));

				GameNewsIcon = GameObject.Find("GameNewsIcon");
				if(GameNewsIcon!=null)
					GameNewsIcon.GetComponent<UIWidget>().alpha = 0;

				// A placeholder in the promo label ("???" or the default "GET IT") means no promo
				// price arrived, so the promo is hidden and getIt buys the regular item.
				if(promoPrice.text=="???" || promoPrice.text == "GET IT" ) {
					promoActive = false;
					promoPriceGO.SetActive(false);
				}
				else {
					promoActive = true;
					promoPriceGO.SetActive(true);
				}
			}
		}

		
		GameObject.Find("GleyAdsController").SendMessage("resetTimedAdsTimer");
	}

	public virtual void  loadYacht (){
		hideMMAd();		

		// UIRoot is removed before leaving, and gameController.Awake builds a new one only when
		// none is found.
		Destroy(GameObject.Find("UIRoot"));
		
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainAssetBundleLoader");
	}

	public void endShowBigAd()
	{
		yachtBigAdNoClick.SetActive(true);
	}

	public virtual void  closeBigAd (){
		yachtBigAdNoClick.SetActive(false);

		Vector3 tempScale;
		
		tempScale = yachtBigAd.transform.localScale;
		tempScale.x = 0.1f;
		tempScale.y = 0.1f;
		tempScale.z = 0.1f;
		
		iTween.ScaleTo(yachtBigAd, iTween.Hash("scale", tempScale,"time", 0.3f, "islocal", true, "easetype", "easeInQuad","oncompletetarget",gameObject,"oncomplete","endCloseBigAd"));
	}

	/// <summary>
	/// Runs when the shrink tween ends. In game-over mode it goes to the game-over flow; otherwise
	/// it restores the main-menu ad, the news icon and the gesture input that showBigAd hid.
	/// </summary>
	public void endCloseBigAd()
	{
		yachtBigAd.SetActive(false);

		if(prisonGameOverActive)
			showOtherGamesGameOverScreen();
		else
		{
			showMMAd();
			
			if(GameNewsIcon!=null)
				GameNewsIcon.GetComponent<UIWidget>().alpha = 1;

			fingerGestures.SetActive(true);
		}
	}

	/// <summary>
	/// In game-over mode the big ad stays open while the store answers, and
	/// iosPurchaseYachtGameOver closes it later. From the main menu it closes at once. Both paths
	/// show a short store-contact message.
	/// </summary>
	public virtual void  getIt (){
		string itemID;

		if(prisonGameOverActive){
			itemID = "com.dormeza.escape.yacht";
			if(promoActive)
				itemID = "com.dormeza.escape.yachtpromo";
			GameObject.Find ("Hints").SendMessage("BuyProductID",itemID);
		}
		else {
			if(promoActive)
				GameObject.Find ("Hints").SendMessage("BuyProductID","com.dormeza.escape.yachtpromo");
			else
				GameObject.Find ("Hints").SendMessage("BuyProductID","com.dormeza.escape.yacht");
			
			closeBigAd();
		}

		Hashtable h = new Hashtable();
		h.Add("Info","Contacting store, please hold on...");
		h.Add("Placement","Bottom");
		h.Add ("Duration",0.8f);
		GameObject.Find("Panel-QuickMessage").SendMessage("open",h);

		return;
	}

	/// <summary>
	/// Places the ad below view at y -220 and slides it up to -18, clearing lockMMClick so the next
	/// tap can open the big ad again.
	/// </summary>
	public virtual void  showMMAd (){
		lockMMClick = false;

		Vector3 tempPos;
		
		tempPos = yachtMMAd.transform.localPosition;
		tempPos.y = -220;
		yachtMMAd.transform.localPosition = tempPos;

		yachtMMAd.SetActive(true);
		
		iTween.MoveTo(yachtMMAd, iTween.Hash("y", -18 , "time", 0.7f, "islocal",true,"easetype","easeOutCubic"));
	}

	public virtual void  hideMMAd (){
		yachtMMAd.SetActive(false);
	}

	/// <summary>
	/// Records the purchase as the current screen area plus 1000, the value that each purchase
	/// check looks for.
	/// </summary>
	public virtual void  yachtPurchased (){
		int prem = Screen.width * Screen.height;
		
		ObscuredPrefs.SetInt("size",prem+1000); 
		ObscuredPrefs.Save(); 

		playButton.SetActive(true);
	}

	public virtual bool  isYachtPurchased (){
		bool returnBool = false;

		int prem = ObscuredPrefs.GetInt("size");
		int premCompare = Screen.height * Screen.width;

		if(prem==premCompare+1000)
			returnBool = true;

		return returnBool;
	}

	public virtual void  showPromoMM (){
		if(isYachtPurchased()==false)
		{
			promoBannerMM.SetActive(true);
		}
	}

	public virtual void  restorePurchase (){
		closeBigAd();

		Hashtable h = new Hashtable();
		h.Add("Info","Contacting store, please hold on...");
		h.Add("Placement","Top");
		h.Add ("Duration",0.8f);
		GameObject.Find("Panel-QuickMessage").SendMessage("open",h);
	}

	/// <summary>
	/// Players without the yacht see the big ad instead of the game-over screen, and setting
	/// prisonGameOverActive routes its close to showOtherGamesGameOverScreen.
	/// </summary>
	public virtual void  prisonGameOver (){
		if(isYachtPurchased())
			GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
		else
		{
			prisonGameOverActive = true;

			yachtBigAdNoClick.SetActive(false);
			yachtBigAd.SetActive(true);
			yachtBigAd.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			iTween.ScaleTo(yachtBigAd, iTween.Hash("scale",Vector3.one,"time",0.6f,"islocal",true,"easetype","easeOutBack", "oncompletetarget",gameObject,"oncomplete","endShowBigAd"));
		}
	}

	/// <summary>
	/// Purchase result handler for the game-over ad: success records the yacht and, after half a
	/// second, loads scene 0; failure falls back to the game-over screen.
	/// </summary>
	public virtual IEnumerator iosPurchaseYachtGameOver ( bool success  ){
		
		closeBigAd();
		if(success)
		{
			yachtPurchased();
			yield return new WaitForSeconds(0.5f);

			UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		}
		else
			showOtherGamesGameOverScreen();
	}

	public virtual void  showOtherGamesGameOverScreen (){

		if(isYachtPurchased())
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		}
		else
			GameObject.Find("Panel-GameOver").SendMessage("showGameOverScreen");
	}
}
