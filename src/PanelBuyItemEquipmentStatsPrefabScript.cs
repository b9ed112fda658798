/*
 * Shows one equipment item offered at auction, with its gold and crystal prices and its stats, and
 * opens the payment dialog for it. Start writes the auction item's values into the text fields.
 * When an equipped item to compare with is set, Start then passes each stat of the auction item,
 * together with the same stat of the equipped item, to GameObjectUtil.SetDifferenceText. The
 * images come from the rarity and equipment type databases in AppManager, keyed by Ids on the
 * auction object. ClickBuy passes the auction object and this panel to a new payment dialog, and
 * ClickReturn only destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBuyItemEquipmentStatsPrefabScript : MonoBehaviour {

	/// <summary>
	/// Set by whoever creates the panel before Start, which dereferences it without a check.
	/// </summary>
	[HideInInspector]public CharacterItemEquipmentAuctionObject characterItemEquipmentAuctionObject;
	/// <summary>
	/// Optional: when it is left null, only the plain auction values are shown and no comparison is
	/// made.
	/// </summary>
	[HideInInspector]public CharacterItemEquipmentObject characterItemEquipmentObjectEquiped;

	/// <summary>
	/// These show the auction prices, not the player's balance.
	/// </summary>
	public Text textQuantityGold;
	public Text textQuantityCrystal;

	public GameObject panelImageRarity;
	public Image imageTypeItem;
	public Text textNameEquip;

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


	public GameObject panelBuyOptionToPayPrefab;
	void Start () {

		textQuantityGold.text = characterItemEquipmentAuctionObject.GoldAuction.ToString();
		textQuantityCrystal.text = characterItemEquipmentAuctionObject.CrystalAuction.ToString();
		// The type icon is looked up by the Id of the item's equipment type, not by the auction
		// entry's own Id.
		imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentAuctionObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;

		// GetComponentInChildren returns the first Image on panelImageRarity itself or on any of
		// its children, so the rarity sprite goes to that one Image.
		panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentAuctionObject.EquipmentRarityObject.Id).ItemEquipmentImage;

		// The displayed name is whatever the auction object's ToString returns.
		textNameEquip.text = characterItemEquipmentAuctionObject.ToString();

		textStrengthValue.text = characterItemEquipmentAuctionObject.Strength.ToString();
		textAgilityValue.text = characterItemEquipmentAuctionObject.Agility.ToString();
		textIntelligenceValue.text = characterItemEquipmentAuctionObject.Intelligence.ToString();

		textHpValue.text = characterItemEquipmentAuctionObject.Hp.ToString();
		textDamageValue.text = characterItemEquipmentAuctionObject.Dmg.ToString();
		textArmorValue.text = characterItemEquipmentAuctionObject.Armor.ToString();
		textMagicArmorValue.text = characterItemEquipmentAuctionObject.MagicArmor.ToString();
		// Chance values get a "%" suffix, and the multiplier below gets an "x" prefix, so 2 reads
		// as "x2".
		textEvadeValue.text = characterItemEquipmentAuctionObject.EvadeChance.ToString() + "%";

		textCriticalChanceValue.text = characterItemEquipmentAuctionObject.CriticalChance.ToString() + "%";
		textCriticalMultiplierValue.text = "x" + characterItemEquipmentAuctionObject.CriticalMultiplier.ToString();
		textBlockChanceValue.text = characterItemEquipmentAuctionObject.BlockChance.ToString() + "%";


		// The comparison runs after the plain values are written, so each field already has its
		// base text. For each stat, SetDifferenceText gets the auction value first and the
		// equipped value second.
		if(characterItemEquipmentObjectEquiped != null)
		{	
			GameObjectUtil.SetDifferenceText(textStrengthValue,characterItemEquipmentAuctionObject.Strength,characterItemEquipmentObjectEquiped.Strength);
			GameObjectUtil.SetDifferenceText(textAgilityValue,characterItemEquipmentAuctionObject.Agility,characterItemEquipmentObjectEquiped.Agility);
			GameObjectUtil.SetDifferenceText(textIntelligenceValue,characterItemEquipmentAuctionObject.Intelligence,characterItemEquipmentObjectEquiped.Intelligence);

			GameObjectUtil.SetDifferenceText(textHpValue,characterItemEquipmentAuctionObject.Hp,characterItemEquipmentObjectEquiped.Hp);
			GameObjectUtil.SetDifferenceText(textDamageValue,characterItemEquipmentAuctionObject.Dmg,characterItemEquipmentObjectEquiped.Dmg);
			GameObjectUtil.SetDifferenceText(textArmorValue,characterItemEquipmentAuctionObject.Armor,characterItemEquipmentObjectEquiped.Armor);
			GameObjectUtil.SetDifferenceText(textMagicArmorValue,characterItemEquipmentAuctionObject.MagicArmor,characterItemEquipmentObjectEquiped.MagicArmor);
			GameObjectUtil.SetDifferenceText(textEvadeValue,characterItemEquipmentAuctionObject.EvadeChance,characterItemEquipmentObjectEquiped.EvadeChance);
			
			GameObjectUtil.SetDifferenceText(textCriticalChanceValue,characterItemEquipmentAuctionObject.CriticalChance,characterItemEquipmentObjectEquiped.CriticalChance);
			GameObjectUtil.SetDifferenceText(textCriticalMultiplierValue,characterItemEquipmentAuctionObject.CriticalMultiplier,characterItemEquipmentObjectEquiped.CriticalMultiplier);
			GameObjectUtil.SetDifferenceText(textBlockChanceValue,characterItemEquipmentAuctionObject.BlockChance,characterItemEquipmentObjectEquiped.BlockChance);
		
		}
	}
	
	public void ClickBuy()
	{	
		// this.gameObject is passed as beforeScreen so the purchase can close this view.
		GameObject panelBuyOptionToPay = Instantiate(this.panelBuyOptionToPayPrefab);
		
		panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().characterItemEquipmentAuctionObject = this.characterItemEquipmentAuctionObject;
		panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().beforeScreen = this.gameObject;
		// With worldPositionStays false the dialog keeps its prefab layout under "PanelMain".
		panelBuyOptionToPay.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform,false);
	}
	
	public void ClickReturn()
	{	
		// Closes only this view; no purchase is started.
		Destroy(gameObject);
	}
}
