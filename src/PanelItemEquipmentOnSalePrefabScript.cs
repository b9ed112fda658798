/*
 * Shows one of the player's equipment items listed for sale: a rarity background, a type icon, the
 * item's text form, and its gold and crystal prices. Clicking the row flips its cancel toggle.
 * CheckCancelSale reads the toggle and adds the listing to, or removes it from, the equipment
 * cancel list on the panel tagged TagPanelItemsOnSalePrefab. That panel sets
 * characterItemEquipmentAuctionObject before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelItemEquipmentOnSalePrefabScript : MonoBehaviour
{
	public CharacterItemEquipmentAuctionObject characterItemEquipmentAuctionObject;

	public GameObject panelRarity;
	public Image imageType;
	public Text textName;
	public Toggle toggleToCancel;
	public Text textPriceGold;
	public Text textPriceCrystal;

	void Start ()
	{
		// The rarity sprite goes on the Image attached directly to panelRarity. The type icon uses
		// the separate imageType.
		panelRarity.GetComponent<Image> ().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get (characterItemEquipmentAuctionObject.EquipmentRarityObject.Id).ItemEquipmentImage;

		imageType.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get (characterItemEquipmentAuctionObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
		textName.text = characterItemEquipmentAuctionObject.ToString ();
		textPriceGold.text = characterItemEquipmentAuctionObject.GoldAuction.ToString ();
		textPriceCrystal.text = characterItemEquipmentAuctionObject.CrystalAuction.ToString ();
	}

	public void Click ()
	{
		toggleToCancel.isOn = !toggleToCancel.isOn;
	}

	public void CheckCancelSale ()
	{
		CancelSaleItem ();
	}

	private void CancelSaleItem ()
	{
		// Toggle on means the listing is queued for cancellation and toggle off means it is
		// dropped. The parent's Remove ignores a listing that was never added.
		if (toggleToCancel.isOn) {
			GameObject.FindWithTag ("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript> ().AddListCancelSaleItemEquipment (characterItemEquipmentAuctionObject);
		} else {
			GameObject.FindWithTag ("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript> ().RemoveListCancelSaleItemEquipment (characterItemEquipmentAuctionObject);
		}
	}
}
