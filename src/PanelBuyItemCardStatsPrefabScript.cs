/*
 * Shows the stats of one card offered at auction and lets the player either open the payment
 * dialog for it or close the view. Start copies each stat of the card into its text field and
 * loads the card picture from the item card database by the item's Id. ClickBuy hands the same
 * auction object to a new payment dialog placed under the object named "PanelMain".
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyItemCardStatsPrefabScript : MonoBehaviour {

	public GameObject panelBuyOptionToPayPrefab;

	/// <summary>
	/// Must be assigned after Instantiate and before Start runs, because Start reads it without a
	/// null check.
	/// </summary>
	[HideInInspector]public CharacterItemCardAuctionObject characterItemCardAuctionObject;

	public Image imageCard;
	
	public Text textNameCard;

	public Text textStrengthValue;
	public Text textAgilityValue;
	public Text textIntelligenceValue;
	
	public Text textHpValue;
	public Text textDamageValue;
	public Text textArmorValue;
	public Text textMagicArmorValue;
	public Text textEvadeValue;
	
	public Text textCriticalChanceValue;
	public Text textCriticalMultiplierValue;
	public Text textBlockChanceValue;
	
	void Start () {
	
		textNameCard.text = characterItemCardAuctionObject.ItemCardObject.ItemObject.Name;
		
		textStrengthValue.text = characterItemCardAuctionObject.ItemCardObject.Strength.ToString();
		textAgilityValue.text = characterItemCardAuctionObject.ItemCardObject.Agility.ToString();
		textIntelligenceValue.text = characterItemCardAuctionObject.ItemCardObject.Intelligence.ToString();
		
		textHpValue.text = characterItemCardAuctionObject.ItemCardObject.Hp.ToString();
		textDamageValue.text = characterItemCardAuctionObject.ItemCardObject.Dmg.ToString();
		textArmorValue.text = characterItemCardAuctionObject.ItemCardObject.Armor.ToString();
		textMagicArmorValue.text = characterItemCardAuctionObject.ItemCardObject.MagicArmor.ToString();
		// Chance stats get a "%" suffix, so a stored 15 reads as "15%".
		textEvadeValue.text = characterItemCardAuctionObject.ItemCardObject.EvadeChance.ToString() + "%";
		
		textCriticalChanceValue.text = characterItemCardAuctionObject.ItemCardObject.CriticalChance.ToString() + "%";
		// The multiplier gets a prefix instead, so a value of 2 reads as "x2".
		textCriticalMultiplierValue.text = "x" + characterItemCardAuctionObject.ItemCardObject.CriticalMultiplier.ToString();
		textBlockChanceValue.text = characterItemCardAuctionObject.ItemCardObject.BlockChance.ToString() + "%";
		

		// The picture is looked up by the Id of the card's item in AppManager's item card
		// database.
		imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterItemCardAuctionObject.ItemCardObject.ItemObject.Id).ItemCardImage;
	}

	public void ClickBuy()
	{	
		// this.gameObject, used below, is the stats panel itself, which the dialog destroys after a
		// successful purchase.
		GameObject panelBuyOptionToPay = Instantiate(this.panelBuyOptionToPayPrefab);
		
		panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().characterItemCardAuctionObject = this.characterItemCardAuctionObject;
		panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().beforeScreen = this.gameObject;
		// SetParent with worldPositionStays false keeps the dialog's prefab layout relative to
		// "PanelMain" instead of preserving its world position.
		panelBuyOptionToPay.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform,false);
	}
	
	public void ClickReturn()
	{	
		// Removes only this panel; nothing is bought or sent.
		Destroy(gameObject);
	}
}
