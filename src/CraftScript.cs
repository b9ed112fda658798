/*
 * Drives the craft screen. On start it opens the craft tutorial on the first visit only. It then
 * fetches the character's material items into contentMaterialsList and fills the header with the
 * profession's level, experience and craft price. Each server call runs as a coroutine started by
 * name, wraps itself in the shared loading animation and reports connection failures through
 * AppManager messages. Setting a price goes through a separate panel: OnEndEdit caps the typed
 * value, ClickOkSetPrice checks that it is positive, and SetPriceCoroutine sends it and updates
 * the price label.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CraftScript : MonoBehaviour {

	public GameObject panelMaterialItemCraftPrefab;
	
	public GameObject contentMaterialsList;
    public Text textLevel;
    public Text textExp;
    public Text textActualPrice;
    
    public InputField inputFieldPrice;
    public Image imageExp;
    public Image imageExpActual;
    
    public GameObject canvas;
    
    public GameObject panelSetPriceToCraft;
    
	// Use this for initialization
	void Start () {
        VerifyTutorial();
        // Stops every coroutine still running on this component before the initial loads are
        // started.
        StopAllCoroutines();
		StartCoroutine("LoadMaterialsCoroutine");
        UpdateExperienceBarRefine();        
	}
    
    void VerifyTutorial()
    {
        // PlayerPrefs is keyed by this class's type name. An empty value means the tutorial was
        // never shown, and writing any non-empty marker below makes it open automatically only on
        // the first visit; ClickTutorial reopens it on demand.
        if( PlayerPrefs.GetString( typeof(CraftScript).ToString() , string.Empty ).Equals(string.Empty) )
        {
            AppManager.instance.OpenTutorial(  GameObjectUtil.TUTORIAL_SCREEN.CRAFT, canvas );
            
            PlayerPrefs.SetString( typeof(CraftScript).ToString() , "s" );
        }
    }
    
    public void UpdateExperienceBarRefine()
    {
        StartCoroutine("UpdateProfessionCoroutine");
    }
    
    /// <summary>
    /// Fetches the character's profession and fills the level, the experience bar and the price
    /// label; unlike UpdateExperienceBarCraftCoroutine it also sets the price text. On a connection
    /// error it stops the animation, shows the message and exits, leaving the previous values on
    /// screen.
    /// </summary>
    private IEnumerator UpdateProfessionCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
        WWW www = new CharacterProfessionObjectWebservice().Get();
        yield return www;

        if( InternetUtil.ConectionServerError(www) )
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage( canvas , MessagesUtil.FAIL_CONNECT_SERVER );
            yield break;
        }

        CharacterProfessionObject characterProfessionObject = JsonUtility.FromJson<CharacterProfessionObject>(www.text);
        
        // ExpMin and ExpMax are passed as strings, and the helper updates imageExpActual and
        // textExp from them.
        GameObjectUtil.UpdateExperienceBar( characterProfessionObject.ExpMin+"" , characterProfessionObject.ExpMax+"" , imageExpActual, textExp);
        
        textLevel.text = characterProfessionObject.Level+"";
        
        textActualPrice.text = "Actual price: " + characterProfessionObject.CraftCost + "";
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }
    
    private IEnumerator LoadMaterialsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // Cleared before the request, so a reload through UpdateCraftScene replaces the list
        // rather than adding to it.
        GameObjectUtil.CleanItemsPanel(contentMaterialsList);

        WWW www = new CharacterItemMaterialObjectWebservice().Get();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        
        // A null result is handled as a connection failure. A result with no material list shows
        // nothing and gives no message. In both cases the animation is stopped below.
        if( resultWebserviceObject == null )
        {
            AppManager.instance.ShowMessage( canvas , MessagesUtil.FAIL_CONNECT_SERVER );
        }
        else if( resultWebserviceObject.CharacterItemMaterialObjects != null )
        {
            GameObject panelMaterialItemCraft = null;
            for( int i = 0 ; i < resultWebserviceObject.CharacterItemMaterialObjects.Count ; i++ )
            {
                panelMaterialItemCraft = GameObject.Instantiate(panelMaterialItemCraftPrefab);
                panelMaterialItemCraft.GetComponent<PanelMaterialItemCraftPrefabScript>().characterItemMaterialObject = resultWebserviceObject.CharacterItemMaterialObjects[i];
                // SetParent with false keeps the prefab's local layout values instead of
                // preserving its world position.
                panelMaterialItemCraft.GetComponent<RectTransform>().SetParent( contentMaterialsList.transform , false );
            }
        }
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    /// <summary>
    /// Both coroutines run at the same time, and each starts and stops the loading animation on its
    /// own. The price label is not touched here.
    /// </summary>
    public void UpdateCraftScene()
    {
        StartCoroutine("UpdateExperienceBarCraftCoroutine");
        StartCoroutine("LoadMaterialsCoroutine");
    }
    
    private IEnumerator UpdateExperienceBarCraftCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
        WWW www = new CharacterProfessionObjectWebservice().Get();
        yield return www;

        if( InternetUtil.ConectionServerError(www) )
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage( canvas , MessagesUtil.FAIL_CONNECT_SERVER );
            yield break;
        }

        CharacterProfessionObject characterProfessionObject = JsonUtility.FromJson<CharacterProfessionObject>(www.text);
        
        GameObjectUtil.UpdateExperienceBar( characterProfessionObject.ExpMin+"" , characterProfessionObject.ExpMax+"" , imageExpActual, textExp);
        
        textLevel.text = characterProfessionObject.Level+"";
        
        AppManager.instance.StopLoadingAnimation();
    }
    
    public void ClickSetPrice()
    {
        panelSetPriceToCraft.SetActive(true);
    }
    
    public void ClickOkSetPrice()
    {
        // Only a non-empty value above zero starts the request. OnEndEdit has already capped the
        // value at 100000000, which fits in an int; for example, 250000000 becomes 100000000
        // before it is parsed here.
        if( !string.IsNullOrEmpty(inputFieldPrice.text) && int.Parse( inputFieldPrice.text ) > 0 )           
        {
            StartCoroutine("SetPriceCoroutine");
        }
    }
    
    private IEnumerator SetPriceCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        // The price is read once here, so later edits to the field change neither what is sent nor
        // what is shown.
        int price = int.Parse( inputFieldPrice.text );
        
        WWW www = new CharacterProfessionObjectWebservice().SetCraftCost( price );
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        // On failure the server's own Message is shown when a result exists, and the connection
        // message when it doesn't. The input keeps its text so the player can try again.
        if( resultWebserviceObject == null || resultWebserviceObject.Error )
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage( canvas , resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            // On success the label shows the price entered here, not a value read back from the
            // server. The set-price panel stays open until ClickReturnSetPrice closes it.
            textActualPrice.text = "Actual price: " + price + "";
            
            inputFieldPrice.text = string.Empty;
            
            AppManager.instance.StopLoadingAnimation();
        }
    }
    
    public void ClickReturnSetPrice()
    {
        panelSetPriceToCraft.SetActive(false);
    }
    
   /// <summary>
   /// Runs when editing ends. The text is parsed as a double so that values beyond int range can be
   /// compared and capped without overflow.
   /// </summary>
   public void OnEndEdit()
   {
       if( ! string.IsNullOrEmpty(inputFieldPrice.text) && double.Parse(inputFieldPrice.text) > 100000000 )
       {
           inputFieldPrice.text = 100000000 + "";
       }
   }
   
    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial( GameObjectUtil.TUTORIAL_SCREEN.CRAFT , canvas );
    }
}
