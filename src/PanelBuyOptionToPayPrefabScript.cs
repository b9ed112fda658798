/*
 * Asks how to pay for one auction purchase of equipment, a card or a material, and sends the buy
 * request. Start picks the kind by which auction object is set: equipment is checked first, then
 * card, and anything else is treated as material. The matching Load method fills the name, image
 * and both prices and sets the pay toggles. ClickBuy runs the matching coroutine, which sends the
 * buy with the gold toggle's state and waits for the reply. On success it updates the list panel
 * found by tag, refreshes the AuctionScript on the main camera, and destroys both this dialog and
 * beforeScreen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelBuyOptionToPayPrefabScript : MonoBehaviour {

	/// <summary>
	/// The opener is expected to set one of these three; if more than one is set, the first
	/// non-null one in the order equipment, card, material wins in both Start and ClickBuy.
	/// </summary>
	[HideInInspector]public CharacterItemEquipmentAuctionObject characterItemEquipmentAuctionObject;
	[HideInInspector]public CharacterItemCardAuctionObject characterItemCardAuctionObject;
	[HideInInspector]public CharacterItemMaterialAuctionObject characterItemMaterialAuctionObject;
	/// <summary>
	/// Found by tag in ClickBuy at click time, not assigned by the opener, even though it is
	/// public.
	/// </summary>
	[HideInInspector]public GameObject panelShowListToBuy;
	/// <summary>
	/// The panel that opened this dialog. It is destroyed together with the dialog after a
	/// successful purchase, and stays open after an error or ClickReturn.
	/// </summary>
	[HideInInspector]public GameObject beforeScreen;

	public GameObject panelRarity;
	public Image imageItem;
	public Text textName;
	public Text textQuantityGold;
	public Text textQuantityCrystal;
	public Toggle togglePayGold;
	public Toggle TogglePayCrystal;

	/// <summary>
	/// Found by tag in Start; the loading animation and messages are shown on it.
	/// </summary>
	private GameObject _canvas;

	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");

		if(characterItemEquipmentAuctionObject != null)
		{
			LoadBuyEquipment();
		}
		else if(characterItemCardAuctionObject != null)
		{
			LoadBuyCard();
		}
		else
		{
			LoadBuyMaterial();
		}

	}

	private void LoadBuyEquipment()
	{
		panelRarity.GetComponent<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentAuctionObject.EquipmentRarityObject.Id).ItemEquipmentImage;
		imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentAuctionObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
		textName.text = characterItemEquipmentAuctionObject.ToString();
		textQuantityGold.text = characterItemEquipmentAuctionObject.GoldAuction.ToString();
		textQuantityCrystal.text = characterItemEquipmentAuctionObject.CrystalAuction.ToString();

		SetVisiblyToggleOptions(characterItemEquipmentAuctionObject.GoldAuction,characterItemEquipmentAuctionObject.CrystalAuction);	
	}

	/// <summary>
	/// A price of zero means that currency is not offered: with gold 0 and crystal 50, the gold
	/// toggle is hidden and crystal is selected. Gold is tested first, so when both are 0 crystal
	/// is chosen. When both prices are non-zero, both toggles stay visible in the state the prefab
	/// gave them.
	/// </summary>
	private void SetVisiblyToggleOptions(int gold,int crystal)
	{	
		if(gold == 0)
		{	
			togglePayGold.gameObject.SetActive(false);
			togglePayGold.isOn = false;
			TogglePayCrystal.isOn = true;
		}
		else if(crystal == 0)
		{	
			TogglePayCrystal.gameObject.SetActive(false);
			togglePayGold.isOn = true;
			TogglePayCrystal.isOn = false;
		}
	}

	private void LoadBuyCard()
	{
		// Cards have no rarity, so the rarity panel's Image is made fully transparent instead of
		// being given a sprite.
		panelRarity.GetComponent<Image>().color = new Color(0f,0f,0f,0f);
		imageItem.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterItemCardAuctionObject.ItemCardObject.ItemObject.Id).ItemCardImage;
		textName.text = characterItemCardAuctionObject.ItemCardObject.ItemObject.Name;
		textQuantityGold.text = characterItemCardAuctionObject.GoldAuction.ToString();
		textQuantityCrystal.text = characterItemCardAuctionObject.CrystalAuction.ToString();
		SetVisiblyToggleOptions(characterItemCardAuctionObject.GoldAuction,characterItemCardAuctionObject.CrystalAuction);	
	}

	private void LoadBuyMaterial()
	{
		panelRarity.GetComponent<Image>().color = new Color(0f,0f,0f,0f);
		imageItem.sprite = AppManager.instance.itemMaterialObjectDatabase.Get(characterItemMaterialAuctionObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
		// Materials are sold in stacks, so the name carries the quantity; a quantity of 5 and the
		// name "Iron" give "5 Iron".
		textName.text = characterItemMaterialAuctionObject.Quantity.ToString() + " "+ characterItemMaterialAuctionObject.ItemMaterialObject.ItemObject.Name;
		textQuantityGold.text = characterItemMaterialAuctionObject.GoldAuction.ToString();
		textQuantityCrystal.text = characterItemMaterialAuctionObject.CrystalAuction.ToString();
		SetVisiblyToggleOptions(characterItemMaterialAuctionObject.GoldAuction,characterItemMaterialAuctionObject.CrystalAuction);	
	}

	public void ClickBuy()
	{	
		// The list panel is looked up when buy is pressed. The coroutines use it after the reply
		// to drop the sold entry and show the new balance.
		panelShowListToBuy = GameObject.FindWithTag("TagPanelShowListToBuy");
		if(characterItemEquipmentAuctionObject != null)
		{
			StartCoroutine("BuyItemEquipmentCoroutine");
		}
		else if(characterItemCardAuctionObject != null)
		{
			StartCoroutine("BuyItemCardCoroutine");
		}
		else
		{
			StartCoroutine("BuyItemMaterialCoroutine");
		}
	}

	private IEnumerator BuyItemEquipmentCoroutine()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		// Only the gold toggle's isOn is sent as the payment choice; the crystal toggle is never
		// read here.
		WWW www = new CharacterItemEquipmentAuctionObjectWebservice().Buy(characterItemEquipmentAuctionObject.UserId,characterItemEquipmentAuctionObject.CharacterId,characterItemEquipmentAuctionObject.Id,togglePayGold.isOn);
		yield return www;
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		// On error only a message is shown, and the dialog stays so the player can change the
		// payment option or go back.
		if(resultWebserviceObject.Error)
		{
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{	
			// The list panel first removes the bought entry and redraws, then shows the gold and
			// crystal from the reply. After that, the main camera's AuctionScript rebuilds its
			// sell list from the character items in the same reply.
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().RemoveEquipmentList(characterItemEquipmentAuctionObject);
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);
			Camera.main.gameObject.GetComponent<AuctionScript>().RefresListItemsEquipmentsToSell(resultWebserviceObject.CharacterItemEquipmentObjects);
			// Destroy takes effect at the end of the frame, so this coroutine still reaches
			// StopLoadingAnimation below.
			Destroy(beforeScreen);
			Destroy(gameObject);	
		}

		// Reached after both the error branch and the success branch.
		AppManager.instance.StopLoadingAnimation();
	}

	/// <summary>
	/// Follows the same flow as the equipment purchase, with the card web service and the card list
	/// methods.
	/// </summary>
	private IEnumerator BuyItemCardCoroutine()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		WWW www = new CharacterItemCardAuctionObjectWebservice().Buy(characterItemCardAuctionObject.UserId,characterItemCardAuctionObject.CharacterId,characterItemCardAuctionObject.Id,togglePayGold.isOn);

		yield return www;
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		if(resultWebserviceObject.Error)
		{
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{	
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().RemoveCardList(characterItemCardAuctionObject);
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);

			Camera.main.gameObject.GetComponent<AuctionScript>().RefresListItemsCardsToSell(resultWebserviceObject.CharacterItemCardObjects);

			Destroy(beforeScreen);
			Destroy(gameObject);	
		}

		AppManager.instance.StopLoadingAnimation();
	}

	/// <summary>
	/// Follows the same flow as the equipment purchase, with the material web service and the
	/// material list methods.
	/// </summary>
	private IEnumerator BuyItemMaterialCoroutine()
	{
		AppManager.instance.StartLoadingAnimation(_canvas);
		WWW www = new CharacterItemMaterialAuctionObjectWebservice().Buy(characterItemMaterialAuctionObject.UserId,characterItemMaterialAuctionObject.CharacterId,characterItemMaterialAuctionObject.Id,togglePayGold.isOn);
		yield return www;
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		if(resultWebserviceObject.Error)
		{
			AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
		}
		else
		{	
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().RemoveMaterialList(characterItemMaterialAuctionObject);
			panelShowListToBuy.GetComponent<PanelShowListToBuyScript>().SetGoldCrystal(resultWebserviceObject.Gold,resultWebserviceObject.Crystal);

			Camera.main.gameObject.GetComponent<AuctionScript>().RefresListItemsMaterialsToSell(resultWebserviceObject.CharacterItemMaterialObjects);

			Destroy(beforeScreen);
			Destroy(gameObject);	
		}

		AppManager.instance.StopLoadingAnimation();
	}

	public void ClickReturn()
	{	
		// Closes only the dialog; beforeScreen stays open and no request is sent.
		Destroy(gameObject);
	}
}
