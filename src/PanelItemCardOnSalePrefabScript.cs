/*
 * Shows one of the player's cards listed for sale, with its image, name, and gold and crystal
 * prices. The row also lets the player mark the listing for cancellation. Click flips the row's
 * toggle. CheckCancelSale then adds the listing to, or removes it from, the cancel lists on the
 * panel tagged TagPanelItemsOnSalePrefab, depending on the toggle's current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelItemCardOnSalePrefabScript : MonoBehaviour
{
	/// <summary>
	/// The panel sets this right after instantiating the row and before Start reads it.
	/// </summary>
	public CharacterItemCardAuctionObject characterItemCardAuctionObjects;

	public Image imageType;
	public Text textName;
	public Text textPriceGold;
	public Text textPriceCrystal;
	public Toggle toggleToCancel;

	void Start ()
	{
		imageType.sprite = AppManager.instance.itemCardObjectDatabase.Get (characterItemCardAuctionObjects.ItemCardObject.ItemObject.Id).ItemCardImage;
		textName.text = characterItemCardAuctionObjects.ItemCardObject.ItemObject.Name;
		textPriceGold.text = characterItemCardAuctionObjects.GoldAuction.ToString ();
		textPriceCrystal.text = characterItemCardAuctionObjects.CrystalAuction.ToString ();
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
		// FindWithTag returns only an active object with that tag, so the owning panel must be
		// active when the cancel state changes.
		if (toggleToCancel.isOn) {
			GameObject.FindWithTag("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript>().AddListCancelSaleItemCard(characterItemCardAuctionObjects);
		} else {
			GameObject.FindWithTag("TagPanelItemsOnSalePrefab").GetComponent<PanelItemsOnSalePrefabScript>().RemoveListCancelSaleItemCard(characterItemCardAuctionObjects);
		}
	}
}
