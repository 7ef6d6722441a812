using UnityEngine;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;

public class Purchaser : MonoBehaviour, IStoreListener
{
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	public static string kProductIDConsumable =    "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription =  "subscription"; 
	// Apple App Store-specific product identifier for the subscription product.
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
	// Google Play Store-specific product identifier subscription product.
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 
	
	
	void Start()
	{
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}
		
		// Create a builder, first passing in a suite of Unity provided stores.
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Add the products to sell / restore by way of their identifiers.
		builder.AddProduct ("com.dormeza.escape.2hints", ProductType.Consumable);
		builder.AddProduct ("com.dormeza.escape.5hints", ProductType.Consumable);
		builder.AddProduct ("com.dormeza.escape.yacht", ProductType.NonConsumable);
		builder.AddProduct ("com.dormeza.escape.yachtpromo", ProductType.NonConsumable);
		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}
	
	
	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	
	public void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);
			
			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				Debug.Log (string.Format ("Purchasing product asychronously: '{0}'", product.definition.id));
				// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
				// asynchronously.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
				// ... report the product look-up failure situation  
				Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		// Otherwise ...
		else
		{
			// ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
			// retrying initiailization.
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
	}
	
	
	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
	// Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log ("RestorePurchases FAIL. Not initialized.");
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			Debug.Log ("RestorePurchases started ...");
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions> ();
			apple.RestoreTransactions ((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log (
				"RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}
	
	
	//  
	// --- IStoreListener
	//
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Debug.Log("OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		Hashtable productLabels = new Hashtable ();
		string s = checkString (m_StoreController.products.WithID ("com.dormeza.escape.2hints").metadata.localizedPriceString);
		string productLabel5hints = s;
		s = checkString (m_StoreController.products.WithID ("com.dormeza.escape.5hints").metadata.localizedPriceString);
		string productLabelYacht = s;

		productLabels.Add ("2hints", productLabel5hints);
		productLabels.Add ("5hints", productLabelYacht);
		productLabels.Add ("yacht", m_StoreController.products.WithID ("com.dormeza.escape.yacht").metadata.localizedPriceString);
		productLabels.Add ("yachtpromo", m_StoreController.products.WithID ("com.dormeza.escape.yachtpromo").metadata.localizedPriceString);
		productLabels.Add ("yachtPrice", m_StoreController.products.WithID ("com.dormeza.escape.yacht").metadata.localizedPrice);
		productLabels.Add ("yachtPromoPrice", m_StoreController.products.WithID ("com.dormeza.escape.yachtpromo").metadata.localizedPrice);

		GameObject.Find ("Hints").SendMessage ("setProductLabels", productLabels);
		Debug.Log (checkString (m_StoreController.products.WithID ("com.dormeza.escape.2hints").metadata.localizedPriceString));
	}

	private string checkString(string s)
	{
		string outString = string.Empty;
		int intValue;
		for (int j = 0; j < s.Length; j++) {
			intValue = Convert.ToInt32 (s [j]);
			if (intValue == 160) {
				outString += " ";
			} else {
				outString += s [j];
			}
		}
		return outString;
	}
	
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		gameObject.SendMessage ("purchaseSuccess", args.purchasedProduct.definition.id);

		// Return a flag indicating wither this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Is useful when saving purchased products to the cloud, 
		// and when that save is delayed.
		return PurchaseProcessingResult.Complete;
	}
	
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
