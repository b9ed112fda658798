/*
 * Shows a material stack listed for sale, with its image, its name and quantity, and its gold and
 * crystal prices. The row also lets the player tick it for cancellation. CheckCancelSale passes
 * the listing to the material cancel list on the panel tagged TagPanelItemsOnSalePrefab, adding it
 * when the toggle is on and removing it when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelItemMaterialOnSalePrefabScript : MonoBehaviour
{
	public CharacterItemMaterialAuctionObject characterItemMaterialAuctionObject;

	public Toggle toggleToCancel;
	public Image imageType;
	public Text textQuantity;
	public Text textPriceGold;
	public Text textPriceCrystal;

	void Start ()
	{
		imageType.sprite = AppManager.instance.itemMaterialObjectDatabase.Get (characterItemMaterialAuctionObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
		// The label joins the name and the quantity in brackets. For example, a material named Ore
		// with quantity 5 reads "Ore (5)".
		textQuantity.text = characterItemMaterialAuctionObject.ItemMaterialObject.ItemObject.Name + " (" + characterItemMaterialAuctionObject.Quantity.ToString() + ")";
		textPriceGold.text = characterItemMaterialAuctionObject.GoldAuction.ToString();
		textPriceCrystal.text = characterItemMaterialAuctionObject.CrystalAuction.ToString();
	}

	public void Click ()
	{
		toggleToCancel.isOn = !toggleToCancel.isOn;
	}

	public void CheckCancelSale ()
	{
		CancelSaleItem();
	}

	private void CancelSaleItem ()
	{
		// Only the material lists of the parent panel are touched here. Equipment and card rows
		// use their own add and remove methods.
		if (toggleToCancel.isOn) {
			GameObject.FindWithTag("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript>().AddListCancelSaleItemMaterial(characterItemMaterialAuctionObject);
		} else {
			GameObject.FindWithTag("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript>().RemoveListCancelSaleItemMaterial(characterItemMaterialAuctionObject);
		}
	}
}
