/*
 * Runs the merchant screen, with a buy tab listing the merchant's stock and a sell tab listing the
 * character's unequipped gear. Each tab is filled by a coroutine that clears its content panel,
 * requests data, stores the returned lists in fields and instantiates one stock prefab per item.
 * The _www field doubles as a busy flag: loaders start only while it is null, and it is cleared
 * right after the response text is read, so only one request runs at a time. Refresh reloads the
 * tab that is currently visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MerchantScript : MonoBehaviour
{   
    public Text textQuantityGold;
    public Text textQuantityCrystal;
    public GameObject contentItemsStock;
    public GameObject contentItemsInventory;

    public GameObject panelEquipmentMerchantStockPrefab;

    //Merchant
    [HideInInspector]
    public List<CharacterItemEquipmentObject> characterItemEquipmentObjectEquipeds;
    /// <summary>
    /// Last stock list received; NewStockCoroutine redraws it when a restock request fails.
    /// </summary>
    private List<CharacterItemEquipmentMerchantObject> characterItemEquipmentMerchantObjects;

    //Sell
    private List<CharacterItemEquipmentObject> characterItemEquipmentObjects;

    //Panels
    public GameObject panelBuyItems;
    public GameObject panelSellItems;
    
    /// <summary>
    /// Non-null only while a request is in flight; the guards in ListMerchantItem,
    /// ListEquipmentToSell and ClickNewStock read it.
    /// </summary>
    private WWW _www;
    public GameObject canvas;

    void Start()
    {
        VerifyTutorial();
        ListMerchantItem();
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(MerchantScript).ToString(), string.Empty).Equals(string.Empty)){
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.MERCHANT, canvas);
            PlayerPrefs.SetString(typeof(MerchantScript).ToString(), "s");
        }
    }

    /// <summary>
    /// Only switches tabs; the stock shown is whatever was last loaded.
    /// </summary>
    public void ClickTabBuy()
    {
        SetVisibleTabs(true, false);
    }

    private void ListMerchantItem()
    {
        if (_www == null){
            StartCoroutine("ListMerchantItemCoroutine");
        }
    }

    IEnumerator ListMerchantItemCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // Because the panel is cleared before the request, it stays empty if the response reports
        // an error.
        GameObjectUtil.CleanItemsPanel(contentItemsStock);
        
        _www = new CharacterItemEquipmentMerchantObjectWebservice().Get();
        yield return _www;
        var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);
        // Cleared before the error check, so later loads can start even when this one fails.
        _www = null;
        if (resultWebservice.Error){
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebservice.Message);
            yield break;
        }

        characterItemEquipmentMerchantObjects = resultWebservice.CharacterItemEquipmentMerchantObjects;
        // The merchant response also carries the character's equipment list, which is kept in this
        // public field.
        characterItemEquipmentObjectEquipeds = resultWebservice.CharacterItemEquipmentObjects;

        textQuantityGold.text = resultWebservice.Gold.ToString();
        textQuantityCrystal.text = resultWebservice.Crystal.ToString();

        LoadListItems(characterItemEquipmentMerchantObjects, contentItemsStock);
        AppManager.instance.StopLoadingAnimation();    
    } 

    private void SetVisibleTabs(bool buy, bool sell)
    {
        //Buy
        panelBuyItems.SetActive(buy);
        //Sell
        panelSellItems.SetActive(sell);
    }
    public void ClickTabSell()
    {
        ListEquipmentToSell();
    }

    private void ListEquipmentToSell()
    {
        if (_www == null){
            // The tab switches at once, before the request, and only when no other request is
            // running.
            SetVisibleTabs(false, true);
            StartCoroutine("ListEquipmentToSellCoroutine");
        }
    }

    IEnumerator ListEquipmentToSellCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        GameObjectUtil.CleanItemsPanel(contentItemsInventory);
        
        _www = new CharacterItemEquipmentObjectWebservice().Get();
        yield return _www;

        var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);
        _www = null;
        if (resultWebservice.Error){
            // The panel was cleared above, so on error the items from the stored list are drawn
            // again; that list is still null if nothing loaded before.
            LoadCharItemsUnequipped();
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebservice.Message);
            yield break;
        }

        characterItemEquipmentObjects = resultWebservice.CharacterItemEquipmentObjects;
        textQuantityGold.text = resultWebservice.Gold.ToString();

        LoadCharItemsUnequipped();
        AppManager.instance.StopLoadingAnimation();
    }

    /// <summary>
    /// Lists only unequipped items, so equipped gear is not offered for sale. Unlike LoadListItems,
    /// it fills the prefab's characterItemEquipmentObject rather than its merchant field.
    /// </summary>
    private void LoadCharItemsUnequipped(){
        GameObject panelEquipmentMerchantStock = null;
        if (characterItemEquipmentObjects != null){
            for (int i = 0; i < characterItemEquipmentObjects.Count; i++)
            {
                if(!characterItemEquipmentObjects[i].Equiped){
                    panelEquipmentMerchantStock = Instantiate(panelEquipmentMerchantStockPrefab);
                    panelEquipmentMerchantStock.GetComponent<RectTransform>().SetParent(contentItemsInventory.transform, false);
                    panelEquipmentMerchantStock.GetComponent<PanelEquipmentMerchantStockPrefabScript>().characterItemEquipmentObject = characterItemEquipmentObjects[i];
                }
            }
        }
    }

    public void ClickNewStock()
    {
        if (_www == null){
            StartCoroutine("NewStockCoroutine");
        }
    }

    IEnumerator NewStockCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        GameObjectUtil.CleanItemsPanel(contentItemsStock);
        
        _www = new CharacterItemEquipmentMerchantObjectWebservice().NewStock();
        yield return _www;
        var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);
        _www = null;
        if (resultWebservice.Error){
            // A failed restock redraws the stock from the last successful load, since the panel
            // was cleared before the request.
            LoadListItems(characterItemEquipmentMerchantObjects, contentItemsStock);
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebservice.Message);
            yield break;
        }

        characterItemEquipmentMerchantObjects = resultWebservice.CharacterItemEquipmentMerchantObjects;

        LoadListItems(characterItemEquipmentMerchantObjects, contentItemsStock);
        // Only the crystal count is updated from the restock response.
        textQuantityCrystal.text = resultWebservice.Crystal.ToString();

        AppManager.instance.StopLoadingAnimation();    
    } 

    /// <summary>
    /// The parameter shadows the field of the same name, so the caller decides which list is drawn;
    /// a null list draws nothing.
    /// </summary>
    private void LoadListItems(List<CharacterItemEquipmentMerchantObject> characterItemEquipmentMerchantObjects, GameObject content){
        GameObject panelEquipmentMerchantStock = null;
        if (characterItemEquipmentMerchantObjects != null){
            for (int i = 0; i < characterItemEquipmentMerchantObjects.Count; i++)
            {
                panelEquipmentMerchantStock = Instantiate(panelEquipmentMerchantStockPrefab);
                panelEquipmentMerchantStock.GetComponent<PanelEquipmentMerchantStockPrefabScript>().characterItemEquipmentMerchantObject = characterItemEquipmentMerchantObjects[i];               
                panelEquipmentMerchantStock.GetComponent<RectTransform>().SetParent(content.transform, false);
            }
        }
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void Refresh(){
        // The buy tab reloads the merchant stock and the sell tab reloads the sellable gear; with
        // neither visible nothing happens.
        if(panelBuyItems.activeSelf){
            ListMerchantItem();
        }else if(panelSellItems.activeSelf){
            ListEquipmentToSell();
        }   
    }

    public void ClickTutorial(){
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.MERCHANT, canvas);
    }
}
