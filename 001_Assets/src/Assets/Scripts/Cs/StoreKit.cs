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
        if (((System.Array)this.isProductConsumable).Length != ((System.Array)this.products).Length)
            UnityEngine.Debug.LogError((object)"StoreKit: Du har IKKE satt consumable settings for produktene!");
        int i = new int();
        this.myProducts = new string[((System.Array)this.products).Length];
        this.myTitle = new string[((System.Array)this.products).Length];
        this.myDescription = new string[((System.Array)this.products).Length];
        this.myPrice = new string[((System.Array)this.products).Length];
        this.myMicroPrice = new string[((System.Array)this.products).Length];
        {
            i = 0;
            int count = ((System.Array)this.products).Length;
            for (; i < count; i++)
                this.myMicroPrice[i] = string.Empty;
        }
        yield return (object)new UnityEngine.WaitForSeconds(0.5f);
        this.bundleIdentifier = ((GameFunctions)UnityEngine.GameObject.Find("GameFunctions").GetComponent<GameFunctions>()).bundleIdentifier;
        if (this.bundleIdentifier == string.Empty)
        {
            UnityEngine.Debug.LogError((object)"StoreKit: Set budleIdentifier i GameFunctions");
            UnityEngine.Debug.Break();
        }
        else if (this.bundleIdentifier.Substring(this.bundleIdentifier.Length - 1) != ".")
            this.bundleIdentifier = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.bundleIdentifier, ".");
        {
            i = 0;
            int count = ((System.Array)this.products).Length;
            for (; i < count; i++)
            {
                if (this.products[i].Length < this.bundleIdentifier.Length)
                    this.products[i] = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.bundleIdentifier, this.products[i]);
                else if (this.products[i].Substring(0, this.bundleIdentifier.Length) != this.bundleIdentifier)
                    this.products[i] = Boo.Lang.Runtime.RuntimeServices.op_Addition(this.bundleIdentifier, this.products[i]);
            }
        }
    }

    public virtual void purchaseSuccess(string item)
    {
        int num = 0;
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
        float yachtPrice = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(ht[(object)"yachtPrice"]);
        float promoPrice = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(ht[(object)"yachtPromoPrice"]);
        bool showPromo = false;
        if (!(yachtPrice <= 0) && !(promoPrice <= 0) && !((yachtPrice * 10) / (promoPrice * 10) <= 1.2f))
        {
            showPromo = true;
            UnityEngine.GameObject.Find("Panel-MainMenuYachtAds").SendMessage("showPromoMM");
        }
        object hints2Value = (object)ht[(object)"2hints"];
        if (!(hints2Value is string))
            hints2Value = Boo.Lang.Runtime.RuntimeServices.Coerce(hints2Value, typeof(string));
        GameFunctions.price2Hints = (string)hints2Value;
        object hints5Value = (object)ht[(object)"5hints"];
        if (!(hints5Value is string))
            hints5Value = Boo.Lang.Runtime.RuntimeServices.Coerce(hints5Value, typeof(string));
        GameFunctions.price5Hints = (string)hints5Value;
        object yachtValue = (object)ht[(object)"yacht"];
        if (!(yachtValue is string))
            yachtValue = Boo.Lang.Runtime.RuntimeServices.Coerce(yachtValue, typeof(string));
        GameFunctions.priceYacht = (string)yachtValue;
        if (showPromo)
        {
            object yachtPromoValue = (object)ht[(object)"yachtpromo"];
            if (!(yachtPromoValue is string))
                yachtPromoValue = Boo.Lang.Runtime.RuntimeServices.Coerce(yachtPromoValue, typeof(string));
            GameFunctions.priceYachtPromo = (string)yachtPromoValue;
        }
        UnityEngine.GameObject gameFunctions = UnityEngine.GameObject.Find("GameFunctions");
        if (gameFunctions != null)
            gameFunctions.SendMessage("setPriceLabels");
    }

    public virtual void Main()
    { }
}
