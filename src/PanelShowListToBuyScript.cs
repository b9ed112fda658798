/*
 * Lists auction offers of one kind (equipment, cards or materials), shows the player's gold and
 * crystal, and creates a purchase row for each offer. The kind is chosen from the filter ids set
 * before Start: a specific equipment type wins, then a specific card type, and otherwise materials
 * are loaded. Each load coroutine asks the web service, stores the returned list, updates the
 * balance and redraws the content area. Filter buttons change one id and restart the load. The
 * payment dialog calls SetGoldCrystal and the Remove methods after a purchase, so the list and
 * balance follow the reply without a reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelShowListToBuyScript : MonoBehaviour {
	/// <summary>
	/// All four ids are read through LoadData in Start, so the opener must assign them before then.
	/// ALL for both the equipment type and the card type selects the material list.
	/// </summary>
	[HideInInspector]public GameObjectUtil.ID_TYPE_EQUIPMENT idTypeEquipment;
	[HideInInspector]public GameObjectUtil.ID_RARITY idRarity;
	[HideInInspector]public GameObjectUtil.ID_TYPE_CARD idTypeCard;
	[HideInInspector]public GameObjectUtil.ID_MATERIAL idMaterial;

	public Text textQuantityGold;
	public Text textQuantityCrystal;

	[HideInInspector]public List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjects;
	[HideInInspector]public List<CharacterItemCardAuctionObject> characterItemCardAuctionObjects;
	[HideInInspector]public List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjects;


	/// <summary>
	/// The character's equipped items from the last good equipment reply, used to pick the item
	/// each row is compared with.
	/// </summary>
	[HideInInspector]public List<CharacterItemEquipmentObject>characterItemEquipmentObjectsEquippeds;

	public GameObject panelBuyItemEquipmentPrefab;
	public GameObject panelBuyItemCardPrefab;
	public GameObject panelBuyItemMaterialPrefab;

	private GameObject _canvas;

	public GameObject panelFilterRarity;
	public GameObject panelFilterTypeCard;

	/// <summary>
	/// Parent of every row; each Show method clears it before adding rows.
	/// </summary>
	public GameObject contentItemsToBuy;

	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");

		LoadData();
	}

	private void LoadData()
	{
		// Equipment mode shows only the rarity filter, card mode only the card type filter, and
		// material mode shows neither.
		if(idTypeEquipment != GameObjectUtil.ID_TYPE_EQUIPMENT.ALL)
		{	
			SetVisibleFilters(true,false);
			StartCoroutine("LoadListItemsEquipmentCoroutine");
		}
		else if(idTypeCard != GameObjectUtil.ID_TYPE_CARD.ALL)
		{	
			SetVisibleFilters(false,true);
			StartCoroutine("LoadListCardsCoroutine");
		}
		else
		{	
			SetVisibleFilters(false,false);
			StartCoroutine("LoadListMaterial");
		}
	}

	private void SetVisibleFilters(bool rarity,bool typeCard)
	{
		panelFilterRarity.SetActive(rarity);
		panelFilterTypeCard.SetActive(typeCard);
	}

	private IEnumerator LoadListItemsEquipmentCoroutine()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		// Both ids are sent as their int values, and the returned list is not filtered again on
		// this side.
		WWW www = new CharacterItemEquipmentAuctionObjectWebservice().GetToBuy((int)idTypeEquipment,(int)idRarity);

		yield return www;

		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

		// A null result is reported as a connection failure; the stored lists and the rows already
		// drawn are left as they were.
		if(resultWebserviceObject == null)
		{
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		}
		else if(resultWebserviceObject.Error)
		{	
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{
			// Only a good reply replaces the equipped list, so a failed one keeps the comparisons.
			characterItemEquipmentObjectsEquippeds = resultWebserviceObject.CharacterItemEquipmentObjects;
			characterItemEquipmentAuctionObjects = resultWebserviceObject.CharacterItemEquipmentAuctionObjects;
			SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);

			ShowItemsEquipments();	

			AppManager.instance.StopLoadingAnimation();
		}
	}

	/// <summary>
	/// Rebuilds every equipment row from the stored list. The equipped item whose equipment type Id
	/// equals idTypeEquipment is looked up once; List.Find returns null when nothing matches, and
	/// every row then gets null.
	/// </summary>
	private void ShowItemsEquipments()
	{
		CleanContentItemsToBuy();

		GameObject panelBuyItemEquipment = null;
		CharacterItemEquipmentObject  characterItemEquipmentObjectEquipped = null;

		if(characterItemEquipmentObjectsEquippeds != null)
		{	
			characterItemEquipmentObjectEquipped = characterItemEquipmentObjectsEquippeds.Find(c => c.ItemEquipmentObject.EquipmentTypeObject.Id == (int) idTypeEquipment);
		}

		// A reply without a list leaves the content area empty after the clean above.
		if(characterItemEquipmentAuctionObjects != null)
		{
			for(int i = 0;i < characterItemEquipmentAuctionObjects.Count; i ++)
			{
				panelBuyItemEquipment = Instantiate(panelBuyItemEquipmentPrefab);
				panelBuyItemEquipment.GetComponent<PanelBuyItemEquipmentPrefabScript>().characterItemEquipmentAuctionObject = characterItemEquipmentAuctionObjects[i];
				// Every row gets the same equipped item, because the list holds a single equipment
				// type.
				panelBuyItemEquipment.GetComponent<PanelBuyItemEquipmentPrefabScript>().characterItemEquipmentObjectsEquipped = characterItemEquipmentObjectEquipped;
				panelBuyItemEquipment.GetComponent<RectTransform>().SetParent(contentItemsToBuy.transform,false);
			}
		}
	}

	private void CleanContentItemsToBuy()
	{
		GameObjectUtil.CleanItemsPanel(contentItemsToBuy);
	}
	
	private IEnumerator LoadListCardsCoroutine()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		// Only the card type is sent; rarity plays no part for cards.
		WWW www = new CharacterItemCardAuctionObjectWebservice().GetToBuy((int)this.idTypeCard);
		
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		
		if(resultWebserviceObject == null)
		{
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		}
		else if(resultWebserviceObject.Error)
		{	
			AppManager.instance.StopLoadingAnimation();	
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{	
			this.characterItemCardAuctionObjects = resultWebserviceObject.CharacterItemCardAuctionObjects;
			
			SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);
			
			ShowItemsCards();
			AppManager.instance.StopLoadingAnimation();		
		}
	}
	
	private void ShowItemsCards()
	{	
		CleanContentItemsToBuy();

		// As with equipment, a missing list leaves the cleared area empty.
		if(this.characterItemCardAuctionObjects != null)
		{	
			GameObject panelBuyItemCard = null;
			
			for(int i = 0;i < this.characterItemCardAuctionObjects.Count; i++)
			{
				panelBuyItemCard = Instantiate(this.panelBuyItemCardPrefab);
				
				panelBuyItemCard.GetComponent<PanelBuyItemCardPrefabScript>().characterItemCardAuctionObject = this.characterItemCardAuctionObjects[i];
				panelBuyItemCard.GetComponent<RectTransform>().SetParent(contentItemsToBuy.transform,false);
			}	
		}
	}
	
	private IEnumerator LoadListMaterial()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		// Materials are requested by idMaterial alone.
		WWW www = new CharacterItemMaterialAuctionObjectWebservice().GetToBuy((int)this.idMaterial);
		
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		
		if(resultWebserviceObject == null)
		{
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		}
		else if(resultWebserviceObject.Error)
		{	
			AppManager.instance.StopLoadingAnimation();		
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{	
			this.characterItemMaterialAuctionObjects = resultWebserviceObject.CharacterItemMaterialAuctionObjects;
			
			SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);
			
			ShowItemsMaterials();
			AppManager.instance.StopLoadingAnimation();		
		}
	}
	
	private void ShowItemsMaterials()
	{
		CleanContentItemsToBuy();

		if(this.characterItemMaterialAuctionObjects != null)
		{	
			GameObject panelBuyItemMaterial = null;
			
			for(int i = 0;i < this.characterItemMaterialAuctionObjects.Count; i++)
			{
				panelBuyItemMaterial = Instantiate(this.panelBuyItemMaterialPrefab);
				
				// Each row gets its own auction object, which the Remove methods later look up by
				// equality.
				panelBuyItemMaterial.GetComponent<PanelBuyItemMaterialPrefabScript>().characterItemMaterialAuctionObject = this.characterItemMaterialAuctionObjects[i];
				panelBuyItemMaterial.GetComponent<RectTransform>().SetParent(contentItemsToBuy.transform,false);
			}	
		}
		
	}
	
	/// <summary>
	/// Public because the payment dialog also calls it with the balance returned by a purchase.
	/// </summary>
	public void SetGoldCrystal(int gold,int crystal)
	{
		textQuantityGold.text = gold.ToString(); 
		textQuantityCrystal.text = crystal.ToString();
	}
	
	public void ClickReturn()
	{
		// Unity stops a component's coroutines when its object is destroyed, so a pending load
		// ends with the panel.
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Each filter button changes only the rarity and reloads, dropping a load still waiting for its
	/// reply so an older reply cannot draw the wrong rarity. The equipment type chosen when the panel
	/// opened is kept.
	/// </summary>
	public void ClickFilterCommonEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.COMMON;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	public void ClickFilterUncommonEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.UNCOMMON;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	public void ClickFilterRareEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.RARE;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	public void ClickFilterEpicEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.EPIC;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	public void ClickFilterLegendaryEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.LEGENDARY;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	public void ClickFilterMysticEquipment()
	{
		this.idRarity = GameObjectUtil.ID_RARITY.MYSTIC;
		StopCoroutine("LoadListItemsEquipmentCoroutine");
		StartCoroutine("LoadListItemsEquipmentCoroutine");
	}
	
	/// <summary>
	/// Card filters follow the same stop-then-start pattern as the rarity filters, replacing only
	/// the card type.
	/// </summary>
	public void ClickFilterCommonCard()
	{	
		this.idTypeCard = GameObjectUtil.ID_TYPE_CARD.COMMON;
		StopCoroutine("LoadListCardsCoroutine");
		StartCoroutine("LoadListCardsCoroutine");
	}
	
	public void ClickFilterBossCard()
	{	
		// BOOS is the enum member as named in GameObjectUtil.
		this.idTypeCard = GameObjectUtil.ID_TYPE_CARD.BOOS;
		StopCoroutine("LoadListCardsCoroutine");
		StartCoroutine("LoadListCardsCoroutine");
	}
	
	public void ClickRefresh()
	{
		// Reloads with the current ids; unlike the filter buttons, it does not stop a load that is
		// already running.
		LoadData();
	}

	public void RemoveEquipmentList(CharacterItemEquipmentAuctionObject aItemEquipment)
	{
		// List.Remove drops the first element equal to the bought object. The list is then redrawn
		// without asking the server, and the stored equipped items are kept for the comparisons.
		characterItemEquipmentAuctionObjects.Remove(aItemEquipment);
		ShowItemsEquipments();
	}

	public void RemoveCardList(CharacterItemCardAuctionObject aItemCard)
	{
		// Same as for equipment: the first equal card entry is removed and the rows are rebuilt
		// locally.
		characterItemCardAuctionObjects.Remove(aItemCard);
		ShowItemsCards();
	}

	public void RemoveMaterialList(CharacterItemMaterialAuctionObject aItemMaterial)
	{
		// The first equal material entry is removed and the material rows are rebuilt from the
		// remaining list.
		characterItemMaterialAuctionObjects.Remove(aItemMaterial);
		ShowItemsMaterials();
	}

}
