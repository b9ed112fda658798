/*
 * Drives the auction screen: a buy tab whose buttons open a list panel filtered by equipment slot,
 * card type or material, and a sell tab that lists the character's equipment, cards and materials.
 * On start it shows the tutorial once, then fires three web requests in parallel coroutines; each
 * stores its two lists and raises a flag, and WaitLoadData polls the flags before drawing the sell
 * list and showing or hiding the My Sales button. The six list fields are the shared state: the
 * Refresh methods let other panels replace some or all of them and redraw, and ClickMySales hands
 * the three auction lists to a new panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds the sell-side lists between loads; the buy side keeps no state here and only spawns list
/// panels.
/// </summary>
public class AuctionScript : MonoBehaviour {

    //BUY
    public GameObject panelBuy;

    //SELL
    public GameObject panelSell;

	/// <summary>
	/// Row prefabs for the sell list, one per item kind; each instance gets a single item assigned
	/// to its script.
	/// </summary>
	public GameObject panelSellItemEquipmentPrefab;
	public GameObject panelSellItemCardPrefab;
	public GameObject panelSellItemMaterialPrefab;
    /// <summary>
    /// Prefab for the buy list; a new instance is spawned under panelMain on every category click.
    /// </summary>
    public GameObject panelShowListToBuy;
	/// <summary>
	/// Parent of the sell rows; it is passed to GameObjectUtil.CleanItemsPanel before every redraw
	/// in this class.
	/// </summary>
	public GameObject contentListItemsToSell;
	/// <summary>
	/// Shown unless all three auction lists are null; see VerifyVisibleButtonMySales.
	/// </summary>
	public Button buttonMySales;
	public GameObject panelItemsOnSalePrefab;

    public GameObject panelMain;
    /// <summary>
    /// Target for both the loading animation and the tutorial.
    /// </summary>
    public GameObject canvas;

	/// <summary>
	/// Runs once when the screen opens; the tutorial is opened before the requests start, and both
	/// use canvas.
	/// </summary>
	void Start(){
		VerifyTutorial ();
		LoadMyItemsToSell ();
	}


	private void VerifyTutorial(){
		// The key is the class name; a missing key reads as the empty default, so the tutorial
		// opens only on the first visit, after which the stored non-empty value suppresses it.
		if (PlayerPrefs.GetString(typeof(AuctionScript).ToString(), string.Empty).Equals(string.Empty)){
			AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.AUCTION, canvas);
			PlayerPrefs.SetString(typeof(AuctionScript).ToString(), "s");
		}
	}

    /// <summary>
    /// The two tabs are exclusive only because each caller passes opposite flags.
    /// </summary>
    private void SetVisibleTabs(bool buy, bool sell)
    {
        panelBuy.SetActive(buy);
        panelSell.SetActive(sell);
    }

    #region Button_Click TABS
    public void ClickMenu()
    {
        // Leaves the auction for the character profile scene.
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void ClickTabBuy()
    {
        this.SetVisibleTabs(true, false);
    }

    public void ClickTabSell()
    {
        this.SetVisibleTabs(false, true);
    }
    #endregion

    #region Button_Click BUY_EQUIPMENTS
    /// <summary>
    /// Each equipment button passes its slot id; the spawned panel script does the listing.
    /// </summary>
    public void ClickItemsHead()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.HEAD);
    }

    public void ClickItemsChest()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.CHEST);
    }

    public void ClickItemsLeg()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.LEG);
    }

    public void ClickItemsGloves()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.GLOVES);
    }

    public void ClickItemsPrimaryWeapon()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.PRIMARY_WEAPON);
    }

    public void ClickItemsShield()
    {
		// The shield button maps to the SECONDARY_WEAPON slot.
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.SECONDARY_WEAPON);
    }

    public void ClickItemsFoot()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.FOOT);
    }

    public void ClickItemsNecklace()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.NECKLACE);
    }

    public void ClickItemsRing()
    {
		ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT.RING);
    }
    #endregion

    #region Button_Click BUY_CARDS
    /// <summary>
    /// Cards have no subtype button, so the card list always opens on the COMMON card type.
    /// </summary>
    public void ClickItemsCard()
    {
        this.ShowListCardsSelected();
    }
    #endregion

    #region Button_Click BUY_MATERIALS
    /// <summary>
    /// Each material button passes one material id; no rarity or card type is set for materials.
    /// </summary>
    public void ClickMaterialWood()
    {
		ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL.WOOD);
    }

    public void ClickMaterialBronze()
    {
		ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL.BRONZE);
    }

    public void ClickMaterialIron()
    {
		ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL.IRON);
    }

    public void ClickMaterialSilver()
    {
		ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL.SILVER);
    }

    public void ClickMaterialSapphire()
    {
		ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL.SAPPHIRE);
    }
    #endregion

	/// <summary>
	/// Each call spawns a new panel, so opening the same slot twice stacks two panels under
	/// panelMain.
	/// </summary>
	private void ShowListEquipmentSelected(GameObjectUtil.ID_TYPE_EQUIPMENT idEquip){
		GameObject panelListToBuy = Instantiate (panelShowListToBuy);
		panelListToBuy.GetComponent<PanelShowListToBuyScript> ().idTypeEquipment = idEquip;
		panelListToBuy.GetComponent<PanelShowListToBuyScript> ().idRarity = GameObjectUtil.ID_RARITY.COMMON; // Comum Default
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position, so it fits the panelMain layout.
		panelListToBuy.GetComponent<RectTransform> ().SetParent (panelMain.transform, false);
	}

    private void ShowListCardsSelected()
    {
        GameObject panelListToBuy = Instantiate(panelShowListToBuy);
		panelListToBuy.GetComponent<PanelShowListToBuyScript> ().idTypeCard = GameObjectUtil.ID_TYPE_CARD.COMMON; // Comum default
        panelListToBuy.GetComponent<RectTransform>().SetParent(panelMain.transform, false);
    }

	private void ShowListMaterialsSelected(GameObjectUtil.ID_MATERIAL idMaterial){
        GameObject panelListToBuy = Instantiate(panelShowListToBuy);
		panelListToBuy.GetComponent<PanelShowListToBuyScript> ().idMaterial = idMaterial;
        panelListToBuy.GetComponent<RectTransform>().SetParent(panelMain.transform, false);
	}

	//SELL
	private void LoadMyItemsToSell(){
		// Starts the loading animation, then three requests that run side by side; WaitLoadData,
		// started last, stops the animation and draws the results.
		AppManager.instance.StartLoadingAnimation (canvas);
		StartCoroutine ("LoadItemsEquipmentsToSellCoroutine");
		StartCoroutine ("LoadItemsCardsToSellCoroutine");
		StartCoroutine ("LoadIMaterialsToSellCoroutine");
		StartCoroutine ("WaitLoadData");
	}

	IEnumerator LoadItemsEquipmentsToSellCoroutine () {
		// Yielding the WWW suspends the coroutine until the request completes, whether it succeeds
		// or fails.
		WWW www = new CharacterItemEquipmentAuctionObjectWebservice ().Get ();
		yield return www;

		// A failed request or an error reply leaves both lists as they were (null on the first load);
		// the finish flag is still set, so WaitLoadData draws what there is and stops the animation.
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		if (resultWebserviceObject != null && !resultWebserviceObject.Error) {
			characterItemEquipmentObjects = resultWebserviceObject.CharacterItemEquipmentObjects;
			characterItemEquipmentAuctionObjects = resultWebserviceObject.CharacterItemEquipmentAuctionObjects;
		}
		isFinishLoadEquipments = true;
	}

	/// <summary>
	/// Same pattern as the equipment load: a failed or error reply keeps the old card lists, but
	/// the flag is still raised.
	/// </summary>
	IEnumerator LoadItemsCardsToSellCoroutine () {
		WWW www = new CharacterItemCardAuctionObjectWebservice ().Get ();
		yield return www;

		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		if (resultWebserviceObject != null && !resultWebserviceObject.Error) {
			characterItemCardObjects = resultWebserviceObject.CharacterItemCardObjects;
			characterItemCardAuctionObjects = resultWebserviceObject.CharacterItemCardAuctionObjects;
		}
		isFinishLoadCards = true;
	}

	/// <summary>
	/// Same pattern again for materials, with its own flag.
	/// </summary>
	IEnumerator LoadIMaterialsToSellCoroutine () {
		WWW www = new CharacterItemMaterialAuctionObjectWebservice ().Get ();
		yield return www;

		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		if (resultWebserviceObject != null && !resultWebserviceObject.Error) {
			characterItemMaterialObjects = resultWebserviceObject.CharacterItemMaterialObjects;
			characterItemMaterialAuctionObjects = resultWebserviceObject.CharacterItemMaterialAuctionObjects;
		}
		isFinishLoadMaterials = true;
	}

	IEnumerator WaitLoadData() {

		// The loop waits for all three flags in any order and polls every half second, so drawing
		// starts up to 0.5 s after the slowest request ends.
		while (!isFinishLoadEquipments || !isFinishLoadCards || !isFinishLoadMaterials) {
			yield return new WaitForSeconds(0.5f);
		}

		// Flags are reset before drawing so a later LoadMyItemsToSell waits for fresh results
		// instead of passing at once.
		isFinishLoadEquipments = false;
		isFinishLoadCards = false;
		isFinishLoadMaterials = false;

		// Clearing first, then drawing equipment, cards and materials, fixes the row order in the
		// list.
		GameObjectUtil.CleanItemsPanel (contentListItemsToSell);
		ShowCharacterItemEquipmentObjectsInList ();
		ShowCharacterItemCardObjectsInList ();
		ShowCharacterItemMaterialObjectsList ();

		VerifyVisibleButtonMySales ();

		AppManager.instance.StopLoadingAnimation ();
	}

	public void VerifyVisibleButtonMySales(){
		// Only all three being null hides the button; an empty but non-null list still shows it.
		if (characterItemEquipmentAuctionObjects == null && characterItemCardAuctionObjects == null && characterItemMaterialAuctionObjects == null) {
			buttonMySales.gameObject.SetActive (false);
		} else {
			buttonMySales.gameObject.SetActive (true);
		}
	}

	private void ShowCharacterItemEquipmentObjectsInList(){
		GameObject panelSellItemEquipment = null;
		// A null list draws nothing; otherwise each element gets its own row, in list order, and
		// the card and material methods follow the same rule.
		if (characterItemEquipmentObjects != null) {
			for (int i = 0; i < characterItemEquipmentObjects.Count; i++) {
				panelSellItemEquipment = Instantiate (panelSellItemEquipmentPrefab);
				panelSellItemEquipment.GetComponent<PanelSellItemEquipmentPrefabScript> ().characterItemEquipmentObject = characterItemEquipmentObjects [i];
				panelSellItemEquipment.GetComponent<RectTransform> ().SetParent (contentListItemsToSell.transform, false);
			}
		}
	}

	private void ShowCharacterItemCardObjectsInList(){
		GameObject panelSellItemCard = null;
		if (characterItemCardObjects != null) {
			for (int i = 0; i < characterItemCardObjects.Count; i++) {
                panelSellItemCard = Instantiate(panelSellItemCardPrefab);
                panelSellItemCard.GetComponent<PanelSellItemCardPrefabScript>().characterItemCardObject = characterItemCardObjects[i];
                panelSellItemCard.GetComponent<RectTransform>().SetParent(contentListItemsToSell.transform, false);
			}
		}
	}

	private void ShowCharacterItemMaterialObjectsList(){
		GameObject panelSellItemMaterial = null;
		if (characterItemMaterialObjects != null) {
			for (int i = 0; i < characterItemMaterialObjects.Count; i++) {
				panelSellItemMaterial = Instantiate (panelSellItemMaterialPrefab);
				panelSellItemMaterial.GetComponent<PanelSellItemMaterialPrefabScript> ().characterItemMaterialObject = characterItemMaterialObjects [i];
				panelSellItemMaterial.GetComponent<RectTransform> ().SetParent (contentListItemsToSell.transform, false);
			}
		}
	}

	/// <summary>
	/// Replaces only the owned equipment list and redraws all three sections from the current
	/// fields; the auction lists and the My Sales button are left as they are.
	/// </summary>
	public void RefresListItemsEquipmentsToSell(List<CharacterItemEquipmentObject> itemEquipmentObjects){
		characterItemEquipmentObjects = itemEquipmentObjects;

		ShowItemsToSell ();
	}

	public void RefresListItemsCardsToSell(List<CharacterItemCardObject> itemCardObjects){
		characterItemCardObjects = itemCardObjects;

		ShowItemsToSell ();
	}

	public void RefresListItemsMaterialsToSell(List<CharacterItemMaterialObject> itemMaterialObjects){
		characterItemMaterialObjects = itemMaterialObjects;

		ShowItemsToSell ();
	}

	/// <summary>
	/// Redraws without rechecking button visibility, unlike ShowItemsInList.
	/// </summary>
	private void ShowItemsToSell(){
		GameObjectUtil.CleanItemsPanel (contentListItemsToSell);
		ShowCharacterItemEquipmentObjectsInList ();
		ShowCharacterItemCardObjectsInList ();
		ShowCharacterItemMaterialObjectsList ();
	}

	public void ClickMySales(){
		// The new panel receives these list references, not copies; later refreshes here replace
		// the fields, so the open panel keeps the lists it was given.
		GameObject panelItemsOnSale = Instantiate (panelItemsOnSalePrefab);
		panelItemsOnSale.GetComponent<PanelItemsOnSalePrefabScript> ().characterItemEquipmentAuctionObjects = characterItemEquipmentAuctionObjects;
		panelItemsOnSale.GetComponent<PanelItemsOnSalePrefabScript> ().characterItemCardAuctionObjects = characterItemCardAuctionObjects;
		panelItemsOnSale.GetComponent<PanelItemsOnSalePrefabScript> ().characterItemMaterialAuctionObjects = characterItemMaterialAuctionObjects;
		panelItemsOnSale.GetComponent<RectTransform> ().SetParent (panelMain.transform, false);
    }

	/// <summary>
	/// Takes all six lists from the result as given, then redraws and rechecks the button; a null
	/// list in the result clears its section.
	/// </summary>
	public void RefreshItemsOfAuctionList(RESULTWebserviceObject resultWebserviceObject){
		characterItemEquipmentObjects = resultWebserviceObject.CharacterItemEquipmentObjects;
		characterItemCardObjects = resultWebserviceObject.CharacterItemCardObjects;
		characterItemMaterialObjects = resultWebserviceObject.CharacterItemMaterialObjects;

		characterItemEquipmentAuctionObjects = resultWebserviceObject.CharacterItemEquipmentAuctionObjects;
		characterItemCardAuctionObjects = resultWebserviceObject.CharacterItemCardAuctionObjects;
		characterItemMaterialAuctionObjects = resultWebserviceObject.CharacterItemMaterialAuctionObjects;

		GameObjectUtil.CleanItemsPanel (contentListItemsToSell);
		ShowCharacterItemEquipmentObjectsInList ();
		ShowCharacterItemCardObjectsInList ();
		ShowCharacterItemMaterialObjectsList ();

        VerifyVisibleButtonMySales();
	}

	/// <summary>
	/// Replaces the owned and on-sale equipment lists together, then redraws every section and
	/// rechecks the button.
	/// </summary>
	public void RefreshItemsEquipmentAuctionOfList(List<CharacterItemEquipmentObject> newListItemEquipmentObjects, 
		List<CharacterItemEquipmentAuctionObject> newListItemEquipmentAuctionObjects){
		characterItemEquipmentObjects = newListItemEquipmentObjects;
		characterItemEquipmentAuctionObjects = newListItemEquipmentAuctionObjects;

		ShowItemsInList ();
	}

	public void RefreshItemsCardOfAuctionList(List<CharacterItemCardObject> newListItemCardObjects, 
		List<CharacterItemCardAuctionObject> newListItemCardAuctionObjects){
		characterItemCardObjects = newListItemCardObjects;
		characterItemCardAuctionObjects = newListItemCardAuctionObjects;

		ShowItemsInList ();
	}

	public void RefreshItemsMaterialOfAuctionList(List<CharacterItemMaterialObject> newListItemMaterialObjects, 
		List<CharacterItemMaterialAuctionObject> newListItemMaterialAuctionObjects){
		characterItemMaterialObjects = newListItemMaterialObjects;
		characterItemMaterialAuctionObjects = newListItemMaterialAuctionObjects;

		ShowItemsInList ();
	}

	/// <summary>
	/// Full redraw plus button check; the three Refresh*OfAuctionList methods use it because they
	/// also change auction lists.
	/// </summary>
	private void ShowItemsInList(){
		GameObjectUtil.CleanItemsPanel (contentListItemsToSell);
		ShowCharacterItemEquipmentObjectsInList ();
		ShowCharacterItemCardObjectsInList ();
		ShowCharacterItemMaterialObjectsList ();

		VerifyVisibleButtonMySales ();
	}

	/// <summary>
	/// Reopens the tutorial regardless of the stored PlayerPrefs key.
	/// </summary>
	public void ClickTutorial(){
		AppManager.instance.OpenTutorial (GameObjectUtil.TUTORIAL_SCREEN.AUCTION, canvas);
	}

	/// <summary>
	/// Raised by each load coroutine when its request ends, success or not; WaitLoadData waits for
	/// all three and clears them.
	/// </summary>
	private bool isFinishLoadEquipments;
	private bool isFinishLoadCards;
	private bool isFinishLoadMaterials;

	/// <summary>
	/// Items shown on the sell tab; null until a load or refresh sets them, and a null list draws
	/// no rows.
	/// </summary>
	private List<CharacterItemEquipmentObject> characterItemEquipmentObjects;
	private List<CharacterItemCardObject> characterItemCardObjects;
	private List<CharacterItemMaterialObject> characterItemMaterialObjects;

	/// <summary>
	/// Lists handed to the My Sales panel; their nullness alone decides whether buttonMySales is
	/// shown.
	/// </summary>
	private List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjects;
	private List<CharacterItemCardAuctionObject> characterItemCardAuctionObjects;
	private List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjects;
}
