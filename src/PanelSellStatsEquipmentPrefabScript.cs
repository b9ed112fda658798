/*
 * Shows one owned equipment item's type icon, rarity background, name and stats on the sell
 * screen. From there the player can close it or open the price dialog. The item must be set by the
 * opener before Start. The dialog receives this panel as previousScreen and destroys it once the
 * sale request finishes, whether it succeeds or fails. ClickReturn closes only this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSellStatsEquipmentPrefabScript : MonoBehaviour
{
	[HideInInspector]
	public CharacterItemEquipmentObject characterItemEquipmentObject;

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
	public Text textName;
	public Image imageTypeItem;
	public GameObject panelImageRarity;
	public GameObject panelSellInfoValueItemPrefab;

	void Start ()
	{
		// The type icon is looked up by equipment type id and the rarity sprite by rarity id, each
		// in its own database on AppManager.
		imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;

		panelImageRarity.GetComponent<Image> ().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get (characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;

		// The name uses the equipment object's own text form. The dialog and the sale rows show
		// the same text.
		textName.text = characterItemEquipmentObject.ToString();
		textStrengthValue.text = characterItemEquipmentObject.Strength.ToString();
		textAgilityValue.text = characterItemEquipmentObject.Agility.ToString();
		textIntelligenceValue.text = characterItemEquipmentObject.Intelligence.ToString();
		textHpValue.text = characterItemEquipmentObject.Hp.ToString();
		textDamageValue.text = characterItemEquipmentObject.Dmg.ToString();
		textArmorValue.text = characterItemEquipmentObject.Armor.ToString();
		textMagicArmorValue.text = characterItemEquipmentObject.MagicArmor.ToString();
		// Evade, critical and block chances get a "%" suffix, and the critical multiplier gets an
		// "x" prefix.
		textEvadeValue.text = characterItemEquipmentObject.EvadeChance.ToString() + "%";
		textCriticalChanceValue.text = characterItemEquipmentObject.CriticalChance.ToString() + "%";
		textCriticalMultiplierValue.text = "x" + characterItemEquipmentObject.CriticalMultiplier.ToString();
		textBlockChanceValue.text = characterItemEquipmentObject.BlockChance.ToString() + "%";
	}

	public void ClickReturn ()
	{
		Destroy (gameObject);
	}

	public void ClickSellItem ()
	{
		GameObject newInstance = Instantiate (panelSellInfoValueItemPrefab);
		// Setting only the equipment field makes the dialog choose its equipment branch, which
		// sends the item's id.
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().characterItemEquipmentObject = characterItemEquipmentObject;
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().previousScreen = gameObject;
		// The dialog is placed under PanelMain, so destroying it and this panel later happens
		// independently of their hierarchy.
		newInstance.GetComponent<RectTransform>().SetParent(GameObject.Find ("PanelMain").transform, false);
	}
}
