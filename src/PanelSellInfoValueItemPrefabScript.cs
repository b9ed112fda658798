/*
 * Dialog for setting a sale price and, for materials, a quantity before listing an item at the
 * auction. The opener sets exactly one of the three item fields plus previousScreen. Start checks
 * equipment, then card, and treats everything else as a material. ClickOk turns empty price fields
 * into zero and checks the prices. It then starts the matching coroutine, which posts the sale and
 * passes the reply to the auction screen on the main camera. Afterwards it closes this dialog and
 * the screen that opened it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelSellInfoValueItemPrefabScript : MonoBehaviour
{
	/// <summary>
	/// Only one of these three item fields is set per dialog. The non-null one decides what is
	/// shown and sold.
	/// </summary>
	[HideInInspector]
	public CharacterItemEquipmentObject characterItemEquipmentObject;

	[HideInInspector]
	public CharacterItemCardObject characterItemCardObject;

	[HideInInspector]
	public CharacterItemMaterialObject characterItemMaterialObject;

	public Text textNameItem;
	public InputField inputFieldGoldValue;
	public InputField inputFieldCrystalValue;
	public InputField inputFieldQuantityToSell;
	public GameObject panelQuantity;

	/// <summary>
	/// previousScreen is the stats or row panel that opened this dialog. It is destroyed together
	/// with the dialog after a sale attempt.
	/// </summary>
	[HideInInspector]
	public GameObject previousScreen;

	/// <summary>
	/// Prices and quantity are copied here in ClickOk and SellMaterial because the coroutines read
	/// them later, after the request is sent.
	/// </summary>
	private int _priceGold;
	private int _priceCrystal;
	private int _quantityMaterialToSell;
	private GameObject _canvas;

	void Start ()
	{
		_canvas = GameObject.FindWithTag("TagCanvas");

		// Equipment wins over card if both were set. The material branch runs when neither is set.
		if (characterItemEquipmentObject != null) {
			LoadEquipment ();
		} else if (characterItemCardObject != null) {
			LoadCard ();
		} else {
			LoadMaterial ();
		}
	}

	public void ClickCancel ()
	{
		Destroy (gameObject);
	}

	public void ClickOk ()
	{
		// An empty field counts as a price of zero, so a player may fill only one currency.
		if (string.IsNullOrEmpty(inputFieldGoldValue.text)) {
			_priceGold = 0;
		} else {
			_priceGold = int.Parse(inputFieldGoldValue.text);
		}
		
		if (string.IsNullOrEmpty(inputFieldCrystalValue.text)) {
			_priceCrystal = 0;
		} else {
			_priceCrystal = int.Parse(inputFieldCrystalValue.text);
		}

		// Neither currency may be below zero and at least one must be above it. For example, gold 0
		// and crystal 5 is accepted, gold -5 and crystal 5 is not.
		if (_priceGold >= 0 && _priceCrystal >= 0 && (_priceGold > 0 || _priceCrystal > 0)) {

			// The same null checks as in Start choose the sale type, so the sale matches what the
			// dialog shows.
			if (characterItemEquipmentObject != null) {
				SellEquipment ();
			} else if (characterItemCardObject != null) {
				SellCard ();
			} else {
				SellMaterial ();
			}
		} else {
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.ERROR_PRICE_NOT_INFORMED);
		}
	}

	private void LoadEquipment ()
	{
		textNameItem.text = characterItemEquipmentObject.ToString ();
	}

	private void LoadCard ()
	{
		textNameItem.text = characterItemCardObject.ItemCardObject.ItemObject.Name + " (x1)";
	}

	private void LoadMaterial ()
	{
		// Only materials show the quantity panel. For equipment and cards it stays as the prefab
		// left it.
		panelQuantity.SetActive (true);
		textNameItem.text = characterItemMaterialObject.ItemMaterialObject.ItemObject.Name + " (" + characterItemMaterialObject.Quantity + ")";
	}

	private void SellEquipment ()
	{
		StartCoroutine ("SellEquipmentCoroutine");
	}

	private void SellCard ()
	{
		StartCoroutine ("SellCardCoroutine");
	}

	private void SellMaterial ()
	{
		// The quantity field is read here, not in ClickOk. InputFieldQuantityToSellOnEndEdit turns
		// an empty field into "0", which then fails the check below.
		int quantity = int.Parse (inputFieldQuantityToSell.text);

		if (quantity > 0) {
			this._quantityMaterialToSell = quantity;
			StartCoroutine ("SellMaterialCoroutine");
		} else {
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.ERROR_QUANTITY_NOT_INFORMED);
		}
	}

	public void InputFieldQuantityToSellOnEndEdit ()
	{
		if (string.IsNullOrEmpty(inputFieldQuantityToSell.text)) {
			// An empty field becomes "0" so the parse below always has digits to read.
			inputFieldQuantityToSell.text = "0";
		}

		int currentValue = int.Parse (inputFieldQuantityToSell.text);

		// Caps the amount at the stack size. For example, with 10 in stock, typing 25 becomes
		// "10".
		if (currentValue > characterItemMaterialObject.Quantity) {
			inputFieldQuantityToSell.text = characterItemMaterialObject.Quantity.ToString();
		}
	}

	private void ExecuteBeforeExit ()
	{
		// Destroy takes effect at the end of the frame, so the coroutine that calls this still
		// reaches StopLoadingAnimation.
		Destroy (gameObject);
		Destroy (previousScreen);
	}

	private IEnumerator SellEquipmentCoroutine ()
	{
		AppManager.instance.StartLoadingAnimation (_canvas);
		
		// Equipment is sent by its id, while the card and material sales pass their whole objects.
		WWW www = new CharacterItemEquipmentAuctionObjectWebservice ().PutToSell (characterItemEquipmentObject.Id, _priceGold, _priceCrystal);
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

		if (resultWebserviceObject == null) {
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if (resultWebserviceObject.Error) {
			AppManager.instance.ShowMessage (_canvas, resultWebserviceObject.Message);

		} else {
			// On success the auction screen gets both the player's remaining equipment and the
			// updated equipment listings from the reply.
			Camera.main.gameObject.GetComponent<AuctionScript>().RefreshItemsEquipmentAuctionOfList(resultWebserviceObject.CharacterItemEquipmentObjects, resultWebserviceObject.CharacterItemEquipmentAuctionObjects);
		}
		
		// Both screens close even when the request fails or the server reports an error. The
		// message is shown on the canvas, which survives.
		ExecuteBeforeExit ();
		
		AppManager.instance.StopLoadingAnimation ();
	}

	private IEnumerator SellCardCoroutine ()
	{
		AppManager.instance.StartLoadingAnimation (_canvas);
		
		// Cards sell one at a time, matching the "(x1)" label set in LoadCard.
		WWW www = new CharacterItemCardAuctionObjectWebservice ().PutToSell (characterItemCardObject, _priceGold, _priceCrystal);
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

		if (resultWebserviceObject == null) {
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if (resultWebserviceObject.Error) {
			AppManager.instance.ShowMessage (_canvas, resultWebserviceObject.Message);

		} else {
			Camera.main.gameObject.GetComponent<AuctionScript>().RefreshItemsCardOfAuctionList(resultWebserviceObject.CharacterItemCardObjects, resultWebserviceObject.CharacterItemCardAuctionObjects);
		}
		
		ExecuteBeforeExit ();
		
		AppManager.instance.StopLoadingAnimation ();
	}

	private IEnumerator SellMaterialCoroutine ()
	{
		AppManager.instance.StartLoadingAnimation (_canvas);
		
		// The quantity sent is the value stored in SellMaterial, already checked to be above zero
		// and capped by the end-edit handler.
		WWW www = new CharacterItemMaterialAuctionObjectWebservice ().PutToSell (characterItemMaterialObject, _quantityMaterialToSell, _priceGold, _priceCrystal);
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		
		if (resultWebserviceObject == null) {
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if (resultWebserviceObject.Error) {
			AppManager.instance.ShowMessage (_canvas, resultWebserviceObject.Message);
			
		} else {
			Camera.main.gameObject.GetComponent<AuctionScript>().RefreshItemsMaterialOfAuctionList(resultWebserviceObject.CharacterItemMaterialObjects, resultWebserviceObject.CharacterItemMaterialAuctionObjects);
		}
		
		ExecuteBeforeExit ();
		
		AppManager.instance.StopLoadingAnimation ();
	}
}
