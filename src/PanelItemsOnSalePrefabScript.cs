/*
 * Lists the player's equipment, card and material sales as rows and collects the ones the player
 * ticks for cancellation. The three source lists are set by whoever opens the panel, before Start
 * builds one row per entry. Each row reports its toggle back through the Add and Remove methods
 * into three private cancel lists. ClickCancelItems sends those lists to the server in one
 * request. On success, it refreshes the auction screen on the main camera, replaces the source
 * lists with the server's reply and rebuilds the rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelItemsOnSalePrefabScript : MonoBehaviour
{
	public GameObject panelItemEquipmentOnSalePrefab;
	public GameObject panelItemCardOnSalePrefab;
	public GameObject panelItemMaterialOnSalePrefab;
	public GameObject contentListItemsOnSales;

	/// <summary>
	/// The source lists may be null. Each loader skips a null list, and if all three are null after
	/// a refresh the panel closes.
	/// </summary>
	[HideInInspector]
	public List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjects;

	[HideInInspector]
	public List<CharacterItemCardAuctionObject> characterItemCardAuctionObjects;

	[HideInInspector]
	public List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjects;

	/// <summary>
	/// Cancel lists hold the listings currently ticked. They start empty and are sent as a whole by
	/// the cancel request.
	/// </summary>
	private List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjectsToCancel = new List<CharacterItemEquipmentAuctionObject> ();
	private List<CharacterItemCardAuctionObject> characterItemCardAuctionObjectsToCancel = new List<CharacterItemCardAuctionObject> ();
	private List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjectsToCancel = new List<CharacterItemMaterialAuctionObject> ();
	/// <summary>
	/// The canvas found by tag in Start hosts the loading animation during the cancel request.
	/// </summary>
	private GameObject _canvas;

	void Start ()
	{
		_canvas = GameObject.FindWithTag("TagCanvas");

		// Rows are appended to the content in this order, so materials come first, then cards,
		// then equipment.
		LoadItemsMaterialOnSale ();
		LoadItemsCardOnSale ();
		LoadItemsEquipmentOnSale ();
	}

	private void LoadItemsEquipmentOnSale ()
	{
		if (characterItemEquipmentAuctionObjects != null) {
			GameObject newInstance = null;
			
			for (int i = 0; i < characterItemEquipmentAuctionObjects.Count; i++) {
				newInstance = Instantiate (panelItemEquipmentOnSalePrefab);
				// Start on the new row has not run yet, so setting its data here is in time for it
				// to draw itself.
				newInstance.GetComponent<PanelItemEquipmentOnSalePrefabScript> ().characterItemEquipmentAuctionObject = characterItemEquipmentAuctionObjects [i];
				// Passing false keeps the prefab's local layout values instead of keeping its
				// world position under the new parent.
				newInstance.GetComponent<RectTransform> ().SetParent (contentListItemsOnSales.transform, false);
			}
		}
	}

	private void LoadItemsCardOnSale ()
	{
		if (characterItemCardAuctionObjects != null) {
			GameObject newInstance = null;
			
			for (int i = 0; i < characterItemCardAuctionObjects.Count; i++) {
				newInstance = Instantiate (panelItemCardOnSalePrefab);
				newInstance.GetComponent<PanelItemCardOnSalePrefabScript> ().characterItemCardAuctionObjects = characterItemCardAuctionObjects [i];
				newInstance.GetComponent<RectTransform> ().SetParent (contentListItemsOnSales.transform, false);
			}
		}
	}

	private void LoadItemsMaterialOnSale ()
	{
		if (characterItemMaterialAuctionObjects != null) {
			GameObject newInstance = null;
			
			for (int i = 0; i < characterItemMaterialAuctionObjects.Count; i++) {
				newInstance = Instantiate (panelItemMaterialOnSalePrefab);
				newInstance.GetComponent<PanelItemMaterialOnSalePrefabScript> ().characterItemMaterialAuctionObject = characterItemMaterialAuctionObjects [i];
				newInstance.GetComponent<RectTransform> ().SetParent (contentListItemsOnSales.transform, false);
			}
		}
	}

	public void ClickCancelItems ()
	{
		// The request is sent only if at least one listing of any kind is ticked. With nothing
		// ticked, the click does nothing.
		if (characterItemEquipmentAuctionObjectsToCancel.Count > 0 || characterItemCardAuctionObjectsToCancel.Count > 0 || characterItemMaterialAuctionObjectsToCancel.Count > 0) {
			// The coroutine is started by name, so renaming CancelListItemsCoroutine without
			// changing this string stops the request from running.
			StartCoroutine ("CancelListItemsCoroutine");
		}
	}

	private IEnumerator CancelListItemsCoroutine ()
	{
		AppManager.instance.StartLoadingAnimation (_canvas);

		POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject ();
		// These are the cancel lists themselves, not copies. They are cleared only in
		// RefreshItemsMySale, after the reply has arrived.
		postWebserviceObject.CharacterItemEquipmentAuctionObjects = characterItemEquipmentAuctionObjectsToCancel;
		postWebserviceObject.CharacterItemCardAuctionObjects = characterItemCardAuctionObjectsToCancel;
		postWebserviceObject.CharacterItemMaterialAuctionObjects = characterItemMaterialAuctionObjectsToCancel;
		
		WWW www = new CharacterGeneralAuctionObjectWebservice ().Cancel (postWebserviceObject);
		// Waits here until the web request finishes.
		yield return www;
		
		// A null result is treated as a failed connection. A non-null result with Error set shows
		// the server's message.
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
		
		if (resultWebserviceObject == null) {
			AppManager.instance.ShowMessage (GameObject.Find ("PanelMain"), MessagesUtil.FAIL_CONNECT_SERVER);
		} else if (resultWebserviceObject.Error) {
			AppManager.instance.ShowMessage (GameObject.Find ("PanelMain"), resultWebserviceObject.Message);
		} else {
			// The auction screen is refreshed first and then this panel's own rows. Both read the
			// same result object.
			Camera.main.gameObject.GetComponent<AuctionScript>().RefreshItemsOfAuctionList(resultWebserviceObject);
			RefreshItemsMySale(resultWebserviceObject);
		}
		
		// Runs on every branch, so the loading animation always stops after a reply or a failure.
		AppManager.instance.StopLoadingAnimation ();
	}

	/// <summary>
	/// Replaces the source lists with the server's, clears the rows and rebuilds them. The cancel
	/// lists are emptied too, since the rebuilt rows start unticked.
	/// </summary>
	private void RefreshItemsMySale (RESULTWebserviceObject resultWebserviceObject)
	{
		characterItemEquipmentAuctionObjects = resultWebserviceObject.CharacterItemEquipmentAuctionObjects;
		characterItemCardAuctionObjects = resultWebserviceObject.CharacterItemCardAuctionObjects;
		characterItemMaterialAuctionObjects = resultWebserviceObject.CharacterItemMaterialAuctionObjects;
		characterItemEquipmentAuctionObjectsToCancel.Clear ();
		characterItemCardAuctionObjectsToCancel.Clear ();
		characterItemMaterialAuctionObjectsToCancel.Clear ();

		GameObjectUtil.CleanItemsPanel (contentListItemsOnSales);

		// Only all three lists being null closes the panel. Empty but non-null lists leave it open
		// with no rows.
		if (characterItemEquipmentAuctionObjects == null && characterItemCardAuctionObjects == null && characterItemMaterialAuctionObjects == null) {
			ClickReturn ();
		} else {
			LoadItemsMaterialOnSale ();
			LoadItemsCardOnSale ();
			LoadItemsEquipmentOnSale ();
		}
	}

	/// <summary>
	/// Destroying the panel's GameObject also destroys its rows, which are children of
	/// contentListItemsOnSales.
	/// </summary>
	public void ClickReturn ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// List.Add keeps duplicates, so the same listing added twice appears twice in the request.
	/// </summary>
	public void AddListCancelSaleItemEquipment (CharacterItemEquipmentAuctionObject aEquipment)
	{
		characterItemEquipmentAuctionObjectsToCancel.Add (aEquipment);
	}

	public void AddListCancelSaleItemCard (CharacterItemCardAuctionObject aCard)
	{
		characterItemCardAuctionObjectsToCancel.Add (aCard);
	}

	public void AddListCancelSaleItemMaterial (CharacterItemMaterialAuctionObject aMaterial)
	{
		characterItemMaterialAuctionObjectsToCancel.Add (aMaterial);
	}

	/// <summary>
	/// List.Remove drops only the first matching entry and does nothing if the listing is absent.
	/// </summary>
	public void RemoveListCancelSaleItemEquipment (CharacterItemEquipmentAuctionObject aEquipment)
	{
		characterItemEquipmentAuctionObjectsToCancel.Remove (aEquipment);
	}

	public void RemoveListCancelSaleItemCard (CharacterItemCardAuctionObject aCard)
	{
		characterItemCardAuctionObjectsToCancel.Remove (aCard);
	}

	public void RemoveListCancelSaleItemMaterial (CharacterItemMaterialAuctionObject aMaterial)
	{
		characterItemMaterialAuctionObjectsToCancel.Remove (aMaterial);
	}
}
