/*
 * Prepares in-app product identifiers and turns purchase and price results into game updates. The
 * Start coroutine sizes the per-product arrays, waits half a second, reads the bundle identifier
 * from the GameFunctions object and prefixes each product id with it. purchaseSuccess strips that
 * prefix again, grants hints or the yacht by messaging scene objects, then passes the short id to
 * an optional callback. setProductLabels stores prices on GameFunctions and asks it to refresh its
 * labels.
 */
using System;

[Serializable]
public class StoreKit : UnityEngine.MonoBehaviour
{
    public StoreKit()
    {
        this.bundleIdentifier = string.Empty;
        this.androidPublicKey = string.Empty;
        this.purchaseSuccessfullFunc = string.Empty;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // isProductConsumable is expected to have one entry per product; a mismatch is only
        // logged.
        if (this.isProductConsumable.Length != this.products.Length)
            UnityEngine.Debug.LogError("StoreKit: Du har IKKE satt consumable settings for produktene!");
        int i = 0;
        this.myProducts = new string[this.products.Length];
        this.myTitle = new string[this.products.Length];
        this.myDescription = new string[this.products.Length];
        this.myPrice = new string[this.products.Length];
        this.myMicroPrice = new string[this.products.Length];
        {
            i = 0;
            int count = this.products.Length;
            for (; i < count; i++)
                this.myMicroPrice[i] = string.Empty;
        }
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.bundleIdentifier = UnityEngine.GameObject.Find("GameFunctions").GetComponent<GameFunctions>().bundleIdentifier;
        if (this.bundleIdentifier == string.Empty)
        {
            UnityEngine.Debug.LogError("StoreKit: Set budleIdentifier i GameFunctions");
            // Debug.Break pauses the editor. The loop below then leaves every id unchanged,
            // because an empty prefix already matches every id.
            UnityEngine.Debug.Break();
        }
        else if (this.bundleIdentifier.Substring(this.bundleIdentifier.Length - 1) != ".")
            this.bundleIdentifier += ".";
        {
            i = 0;
            int count = this.products.Length;
            for (; i < count; i++)
            {
                // An id shorter than the prefix cannot already start with it; longer ids have
                // their start compared. With the prefix "a.b.", "2hints" becomes "a.b.2hints",
                // while "a.b.2hints" is left as is.
                if (this.products[i].Length < this.bundleIdentifier.Length)
                    this.products[i] = this.bundleIdentifier + this.products[i];
                else if (this.products[i].Substring(0, this.bundleIdentifier.Length) != this.bundleIdentifier)
                    this.products[i] = this.bundleIdentifier + this.products[i];
            }
        }
    }

    public virtual void purchaseSuccess(string item)
    {
        int num = 0;
        // Keeps only the text after the last dot, so "a.b.5hints" becomes "5hints" and grants 5
        // hints. A dot at index 0 or 1 leaves the id whole.
        int dotIndex = item.LastIndexOf(".");
        if (dotIndex > 1)
            item = item.Substring(dotIndex + 1);
        UnityEngine.Debug.Log((object)Boo.Lang.Runtime.RuntimeServices.op_Addition("StoreKit: item= ", item));
        if (item == "2hints")
            num = 2;
        if (item == "5hints")
            num = 5;
        if (item == "yacht" || item == "yachtpromo")
        {
            // In the Prison scene the yacht purchase goes to a different handler, with a true
            // argument.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Prison")
                UnityEngine.GameObject.Find("Panel-MainMenuYachtAds").SendMessage("iosPurchaseYachtGameOver", (object)true);
            else
                UnityEngine.GameObject.Find("Panel-MainMenuYachtAds").SendMessage("yachtPurchased");
        }
        if (num > 0)
        {
            UnityEngine.GameObject hintsObject = UnityEngine.GameObject.Find("Hints");
            if (hintsObject != null)
                hintsObject.SendMessage("updateHints", (object)num);
            else
                UnityEngine.Debug.Log((object)"BILLING: No Hints GO found!");
        }
        // The callback receives the short id, after the prefix has been stripped.
        if (this.purchaseSuccessfullObject != null && this.purchaseSuccessfullFunc != string.Empty)
            this.purchaseSuccessfullObject.SendMessage(this.purchaseSuccessfullFunc, (object)item);
    }

    private int pos1;
    private int pos2;
    private string bundleIdentifier;
    public string[] products;
    public bool[] isProductConsumable;
    public string androidPublicKey;
    private bool androidBillingSupported;
    public bool isAmazonStore;
    private string[] myProducts;
    private string[] myTitle;
    private string[] myDescription;
    private string[] myPrice;
    private string[] myMicroPrice;
    public UnityEngine.GameObject purchaseSuccessfullObject;
    public string purchaseSuccessfullFunc;

    public virtual void setProductLabels(System.Collections.Hashtable ht)
    {
        float yachtPrice = System.Convert.ToSingle(ht["yachtPrice"]);
        float promoPrice = System.Convert.ToSingle(ht["yachtPromoPrice"]);
        bool showPromo = false;
        // The *10 factors cancel, so this tests whether the yacht price is more than 1.2 times the
        // promo price: 30 against 20 gives 1.5 and shows the promo, while 24 against 20 gives
        // exactly 1.2 and does not. A missing price converts to 0, which also suppresses the
        // promo.
        if (!(yachtPrice <= 0) && !(promoPrice <= 0) && !((yachtPrice * 10) / (promoPrice * 10) <= 1.2f))
        {
            showPromo = true;
            UnityEngine.GameObject.Find("Panel-MainMenuYachtAds").SendMessage("showPromoMM");
        }
        GameFunctions.price2Hints = (string)ht["2hints"];
        GameFunctions.price5Hints = (string)ht["5hints"];
        GameFunctions.priceYacht = (string)ht["yacht"];
        // The promo price is stored only when the promo is shown; otherwise priceYachtPromo keeps
        // its earlier value.
        if (showPromo)
        {
            GameFunctions.priceYachtPromo = (string)ht["yachtpromo"];
        }
        UnityEngine.GameObject gameFunctions = UnityEngine.GameObject.Find("GameFunctions");
        if (gameFunctions != null)
            gameFunctions.SendMessage("setPriceLabels");
    }
}
