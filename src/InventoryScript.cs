/*
 * Drives the inventory screen, which has four tabs (equipped gear, unequipped gear, materials and
 * cards), each filled from its own web service call. A click handler loads its tab through a
 * coroutine and then shows only that tab's panel. Every loader first stops running coroutines so
 * one load runs at a time, and clears all four content panels before instantiating one prefab per
 * received item. The loading animation is started on the shared canvas before each request and
 * stopped after drawing. Refresh reloads whichever tab is currently shown, and Awake loads the
 * equipped tab when the scene starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryScript : MonoBehaviour
{   
    //Prefab
    public GameObject panelShowEquippeds;
    /// <summary>
    /// These tab panels, with the one above, are toggled by SetVisibilitePanels and read by Refresh
    /// to tell which tab is open.
    /// </summary>
    public GameObject panelShowInventory;
    public GameObject panelShowMaterials;
    public GameObject panelShowCards;

    /// <summary>
    /// The equipment row prefab serves both the equipped and the inventory tab, and fromScreen
    /// tells the two uses apart.
    /// </summary>
    public GameObject panelInventoryItemPrefab;
    public GameObject panelMaterialItemPrefab;
    public GameObject panelInventoryCardItemPrefab;

    /// <summary>
    /// Parents of the instantiated rows; CleanAllPanels empties all four of them.
    /// </summary>
    public GameObject panelContentEquippeds;
    public GameObject panelContentInventory;
    public GameObject panelContentMaterials;
    public GameObject panelContentCards;

    public Text TextQuantityGold;
    public Text TextQuantityCrystal;
    public GameObject canvas;

    /// <summary>
    /// Runs the first-visit tutorial check, shows the character's gold and the user's crystals,
    /// then loads the equipped tab's rows.
    /// </summary>
    void Awake()
    {
        VerifyTutorial();
        TextQuantityGold.text = AppManager.instance.CharacterObject.Gold.ToString();
        TextQuantityCrystal.text = AppManager.instance.UserCrystal.ToString();
        LoadItemsEquippeds();
    }

    private void VerifyTutorial()
    {
        // The key is the class's type name. While nothing is stored under it the tutorial opens,
        // and saving a marker means it opens only on the first visit; ClickTutorial reopens it on
        // demand.
        if (PlayerPrefs.GetString(typeof(InventoryScript).ToString(), string.Empty).Equals(string.Empty)){
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.INVENTORY, canvas);
            PlayerPrefs.SetString(typeof(InventoryScript).ToString(), "s");
        }
    }

    public void ClickEquipped()
    {
        LoadItemsEquippeds();
        // Flags are in the order equipped, inventory, materials, cards, and exactly one is true,
        // so only the chosen tab stays visible.
        SetVisibilitePanels(true, false, false, false);
    }

    public void ClickInventory()
    {
        LoadItemsInventory();
        SetVisibilitePanels(false, true, false, false);
    }

    public void ClickMaterials()
    {
        LoadItemsMaterials();
        SetVisibilitePanels(false, false, true, false);
    }

    public void ClickCards(){
        LoadItemsCard();
        SetVisibilitePanels(false, false, false, true);
    }

    private void SetVisibilitePanels(bool panelEquippeds, bool panelInventory, bool panelMaterials, bool panelCards)
    {
        panelShowEquippeds.SetActive(panelEquippeds);
        panelShowInventory.SetActive(panelInventory);
        panelShowMaterials.SetActive(panelMaterials);
        panelShowCards.SetActive(panelCards);
    }

    private void LoadItemsEquippeds()
    {
        // Stopping other coroutines first keeps a slower earlier tab load from drawing its rows
        // into the panels after this one.
        StopAllCoroutines();
        StartCoroutine("LoadItemsEquippedsCoroutine");
    }

    IEnumerator LoadItemsEquippedsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterItemEquipmentObjectWebservice().GetEquipped();
        yield return www;

        // This endpoint returns a bare JSON list, unlike the inventory and materials endpoints,
        // which return a wrapped result object.
        var characterItemEquipmentObjects = (List<CharacterItemEquipmentObject>) JsonSerializer.Deserialize(typeof(List<CharacterItemEquipmentObject>), www.text);
        CleanAllPanels();

        // Starts with one empty placeholder per equipment type, so every slot gets a row even when
        // nothing is equipped in it.
        List<CharacterItemEquipmentObject> listAux = GetListCharacterItemEquipmentObject();
        //Usando um list aux vazio
        if (characterItemEquipmentObjects != null){
            int equipmentTypeId = 0;
            for(int i = 0; i< characterItemEquipmentObjects.Count; i++){
                // Type ids start at 1 while slots start at 0: an item of type id 3 replaces the
                // placeholder at index 2. An id outside 1 to TYPE_EQUIP_COUNT makes RemoveAt
                // throw, and two items of the same type leave the later one in the slot.
                equipmentTypeId = characterItemEquipmentObjects[i].ItemEquipmentObject.EquipmentTypeObject.Id -1;
                listAux.RemoveAt(equipmentTypeId);
                listAux.Insert(equipmentTypeId, characterItemEquipmentObjects[i]);
            }
        }

        GameObject panelInventoryItem = null;
        for (int i = 0; i< listAux.Count; i++)
        {
            panelInventoryItem = Instantiate(panelInventoryItemPrefab);
            // In this tab the row's item and the equipped item are the same object.
            // equipmentTypeId is the slot index plus 1, so empty placeholder rows still know their
            // type.
            panelInventoryItem.GetComponent<PanelInventoryItemScript>().characterItemEquipmentObject = listAux[i];
            panelInventoryItem.GetComponent<PanelInventoryItemScript>().characterItemEquipmentObjectEquipped = listAux[i];
            panelInventoryItem.GetComponent<PanelInventoryItemScript>().equipmentTypeId = i + 1;
            panelInventoryItem.GetComponent<PanelInventoryItemScript>().fromScreen = GameObjectUtil.FROM_SCREEN.EQUIPPED;
            panelInventoryItem.GetComponent<RectTransform>().SetParent(panelContentEquippeds.transform, false);
        }
        AppManager.instance.StopLoadingAnimation();
    }

    /// <summary>
    /// Builds TYPE_EQUIP_COUNT new, empty equipment objects, and a fresh list on each call, so the
    /// slot replacement in the equipped loader never alters a shared list.
    /// </summary>
    private List<CharacterItemEquipmentObject> GetListCharacterItemEquipmentObject(){
        List<CharacterItemEquipmentObject> listCharItemEquipment = new List<CharacterItemEquipmentObject>();
        for (int i = 0 ; i < GameObjectUtil.TYPE_EQUIP_COUNT; i++)
        {
            listCharItemEquipment.Add(new CharacterItemEquipmentObject());
        }

        return listCharItemEquipment;
    }

    private void LoadItemsInventory()
    {
        StopAllCoroutines();
        StartCoroutine("LoadItemsInventoryCoroutine");
    }

    IEnumerator LoadItemsInventoryCoroutine()
    {       
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterItemEquipmentObjectWebservice().Get();
        yield return www;
        
        // A null deserialized result, or a null list inside it, leaves the tab empty once the
        // panels are cleared.
        var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        var characterItemEquipmentObjects = resultWebservice != null ? resultWebservice.CharacterItemEquipmentObjects : null;

        CleanAllPanels();
        
        if (characterItemEquipmentObjects != null){
            GameObject panelInventoryItem = null;
            for (int i = 0; i < characterItemEquipmentObjects.Count; i++)
            {
                // Only unequipped items get rows here; equipped ones appear in the equipped tab.
                if(!characterItemEquipmentObjects[i].Equiped){
                    panelInventoryItem = Instantiate(panelInventoryItemPrefab);
                    panelInventoryItem.GetComponent<PanelInventoryItemScript>().equipmentTypeId = characterItemEquipmentObjects[i].ItemEquipmentObject.EquipmentTypeObject.Id;
                    panelInventoryItem.GetComponent<PanelInventoryItemScript>().characterItemEquipmentObject = characterItemEquipmentObjects[i];
                    // Looks up the item of the same equipment type that is equipped in this same
                    // response, so the row can compare against it; the result is null when that
                    // slot is empty. The lambda captures i, but Find runs it at once, so it sees
                    // the current index.
                    panelInventoryItem.GetComponent<PanelInventoryItemScript>().characterItemEquipmentObjectEquipped = characterItemEquipmentObjects.Find(c => c.ItemEquipmentObject.EquipmentTypeObject.Id == characterItemEquipmentObjects[i].ItemEquipmentObject.EquipmentTypeObject.Id && c.Equiped);
                    panelInventoryItem.GetComponent<PanelInventoryItemScript>().fromScreen = GameObjectUtil.FROM_SCREEN.INVENTORY;
                    panelInventoryItem.GetComponent<RectTransform>().SetParent(panelContentInventory.transform, false);
                }
            }
        }
        AppManager.instance.StopLoadingAnimation();
    }

    private void LoadItemsMaterials()
    {
        StopAllCoroutines();
        StartCoroutine("LoadMaterialsInventoryCoroutine");
    }

    IEnumerator LoadMaterialsInventoryCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterItemMaterialObjectWebservice().Get();
        yield return www;
        
        var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        // Same null handling as the inventory tab: no result or no list means no rows.
        var characterItemMaterialObjects = resultWebservice != null ? resultWebservice.CharacterItemMaterialObjects : null;

        CleanAllPanels();
        
        if (characterItemMaterialObjects != null){
            GameObject panelMaterialItem = null;
            for (int i = 0; i < characterItemMaterialObjects.Count; i++)
            {
                panelMaterialItem = Instantiate(panelMaterialItemPrefab);
                panelMaterialItem.GetComponent<PanelMaterialItemPrefabScript>().characterItemMaterialObject = characterItemMaterialObjects[i];
                panelMaterialItem.GetComponent<RectTransform>().SetParent(panelContentMaterials.transform, false);
            }
        }
        AppManager.instance.StopLoadingAnimation();
    }

    private void LoadItemsCard(){
        StopAllCoroutines();
        StartCoroutine("LoadCardsInventoryCoroutine");
    }

    IEnumerator LoadCardsInventoryCoroutine()
    {       
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterItemCardObjectWebservice().Get();
        yield return www;
        
        // Cards come as a bare JSON list; a null result leaves the tab empty.
        var characterItemCardObjects = (List<CharacterItemCardObject>) JsonSerializer.Deserialize(typeof(List<CharacterItemCardObject>), www.text);

        CleanAllPanels();
        
        if (characterItemCardObjects != null){
            GameObject panelInventoryCardItem = null;
            for (int i = 0; i < characterItemCardObjects.Count; i++)
            {
                    panelInventoryCardItem = Instantiate(panelInventoryCardItemPrefab);
                    // The quantity is passed on its own as well as inside the card object.
                    panelInventoryCardItem.GetComponent<PanelInventoryCardItemPrefabScript>().quantity = characterItemCardObjects[i].Quantity;
                    panelInventoryCardItem.GetComponent<PanelInventoryCardItemPrefabScript>().characterItemCardObject = characterItemCardObjects[i];
                    panelInventoryCardItem.GetComponent<PanelInventoryCardItemPrefabScript>().fromScreen = GameObjectUtil.FROM_SCREEN.CARD;
                    panelInventoryCardItem.GetComponent<RectTransform>().SetParent(panelContentCards.transform, false);
                
            }
        }
        AppManager.instance.StopLoadingAnimation();
    }

    /// <summary>
    /// Clears every tab's content, not only the one being loaded, so rows from other tabs don't
    /// linger.
    /// </summary>
    public void CleanAllPanels(){
        GameObjectUtil.CleanItemsPanel(panelContentEquippeds);
        GameObjectUtil.CleanItemsPanel(panelContentInventory);
        GameObjectUtil.CleanItemsPanel(panelContentMaterials);
        GameObjectUtil.CleanItemsPanel(panelContentCards);
    }  

    public void LoadMenuScene()
    {
        SceneUtil.LoadCharacterProfileScene(false);
    }   

    /// <summary>
    /// Checks the panels in the order equipped, inventory, materials, cards and reloads the first
    /// visible one; with none visible it does nothing.
    /// </summary>
    public void Refresh(){
        if(panelShowEquippeds.activeSelf){
            LoadItemsEquippeds();
        }else if(panelShowInventory.activeSelf){
            LoadItemsInventory();
        }else if(panelShowMaterials.activeSelf){
            LoadItemsMaterials();
        }else if(panelShowCards.activeSelf){
            LoadItemsCard();
        }
    }

    public void ClickTutorial(){
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.INVENTORY, canvas);
    }
}
