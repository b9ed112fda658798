/*
 * Runs the crystal shop screen through the OpenIAB in-app billing plugin and a promotional code
 * field. Start maps each crystal SKU to the Google store and initializes the plugin, while
 * OnEnable and OnDisable attach and detach the handlers for the plugin's billing events, most of
 * which only log. Each buy button asks the plugin to purchase its SKU, and a successful purchase
 * in state 0 is consumed and reported to the game server. SendPromotionalCodeCoroutine sends
 * promotional codes to the server and shows either the server's error or a fixed reward message.
 */
using UnityEngine;
using System.Collections;
using OnePF;
using UnityEngine.UI;

public class CrystalShopScript : MonoBehaviour {
	
    private const string SKU = "sku";
    private const string SKU_CRYSTAL_30 = "crystal_30";
    private const string SKU_CRYSTAL_65 = "crystal_65";
    private const string SKU_CRYSTAL_135 = "crystal_135";
    private const string SKU_CRYSTAL_280 = "crystal_280";
    private const string SKU_CRYSTAL_580 = "crystal_580";
    private const string SKU_CRYSTAL_750 = "crystal_750";
    
    private const string googlePublicKey ="YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    
    public InputField inputFieldCode;
    
    public GameObject canvas;

    /// <summary>
    /// Handlers are added here and removed in OnDisable in matching pairs, so disabling and
    /// re-enabling the screen leaves no duplicate handlers on the static events.
    /// </summary>
    private void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }
 
    private void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }
    
    private void InitializeIAB()
    {
     
        OpenIAB.enableDebugLogging(true);
        
        // Each SKU is mapped to an identical id in the Google store, and the ClickBuy methods use
        // the same constants when purchasing.
        OpenIAB.mapSku(SKU_CRYSTAL_30, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_30);
        OpenIAB.mapSku(SKU_CRYSTAL_65, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_65);
        OpenIAB.mapSku(SKU_CRYSTAL_135, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_135);
        OpenIAB.mapSku(SKU_CRYSTAL_280, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_280);
        OpenIAB.mapSku(SKU_CRYSTAL_580, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_580);
        OpenIAB.mapSku(SKU_CRYSTAL_750, OpenIAB_Android.STORE_GOOGLE, SKU_CRYSTAL_750);

        // The options set the preferred stores, the verification mode and the store search order
        // before init, and the Google key is registered under the Google store name.
        var options = new Options();

        options.checkInventory = false;
        options.prefferedStoreNames = new[] {OpenIAB_Android.STORE_YANDEX, OpenIAB_iOS.STORE};
        options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
        // Put your Google Play developer RSA public key here
        options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, googlePublicKey);
        
        OpenIAB.init(options);
    }    
 
    private void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
    }
 
    private void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    private void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);
    }
 
    private void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }
 
    private void purchaseSucceededEvent(Purchase purchase)
    {
        // Only purchase state 0 is processed; purchases in any other state are just logged below.
        if( purchase.PurchaseState == 0 )       // criado
        {
            // Consuming the purchase lets the same crystal pack be bought again.
            OpenIAB.consumeProduct(purchase);
            
            UserPurchaseObject newObj = new UserPurchaseObject();
            newObj.OrderId = purchase.OrderId;
            newObj.ProductId = purchase.Sku;
            newObj.PurchaseTime = purchase.PurchaseTime;
            
            // The purchase's order id, SKU and time are posted to the server. The request is
            // started here, but its response is not read in this handler.
            WWW www = new UserPurchaseObjectWebservice().PurchaseCrystal(newObj);
        }
        
        Debug.Log("purchaseSucceededEvent: " + purchase);
    }
 
    private void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }
 
    private void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }
 
    private void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }
    
	void Start () {
	    InitializeIAB();
	}
	
    public void ClickBuy30()
    {
        // Each buy button passes its SKU and an empty developer payload. The outcome arrives later
        // through purchaseSucceededEvent or purchaseFailedEvent.
        OpenIAB.purchaseProduct( SKU_CRYSTAL_30 , string.Empty );
    }

    public void ClickBuy65()
    {
        OpenIAB.purchaseProduct( SKU_CRYSTAL_65 , string.Empty );
    }
    
    public void ClickBuy135()
    {
        OpenIAB.purchaseProduct( SKU_CRYSTAL_135 , string.Empty );
    }
    
    public void ClickBuy280()
    {
        OpenIAB.purchaseProduct( SKU_CRYSTAL_280 , string.Empty );
    }
    
    public void ClickBuy580()
    {
        OpenIAB.purchaseProduct( SKU_CRYSTAL_580 , string.Empty );
    }
    
    public void ClickBuy750()
    {
        OpenIAB.purchaseProduct( SKU_CRYSTAL_750 , string.Empty );
    }
    
    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }
    
	public void SendCodeClick()
	{
        // An empty code is ignored without a message.
        if( !string.IsNullOrEmpty(inputFieldCode.text) )
        {
    		StartCoroutine("SendPromotionalCodeCoroutine");
        }
    }
    
    private IEnumerator SendPromotionalCodeCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
        POSTWebserviceObject newObj = new POSTWebserviceObject();        
        newObj.UserObject = new UserObject();
        newObj.UserObject.Id = AppManager.instance.UserId;
        // The code is sent exactly as typed, together with the user id held by AppManager.
        newObj.PromotionalCodeId = inputFieldCode.text;
        
        WWW www = new UserPurchaseObjectWebservice().PromotionalCode(newObj);
        yield return www;
        
        RESULTWebserviceObject obj = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        
        // On a server error its Message is shown, and the code stays in the field so it can be
        // corrected.
        if( obj.Error )
        {
            AppManager.instance.ShowMessage(canvas, obj.Message);
        }
        else
        {
            inputFieldCode.text = string.Empty;
            
            // The success text names a fixed amount whatever code was sent.
            AppManager.instance.ShowMessage( canvas , "Congratulations, you got 135 crystals!" );
        }
        
        // Reached after either branch, so the animation is stopped once the reply has been
        // handled.
        AppManager.instance.StopLoadingAnimation();
    }
}
