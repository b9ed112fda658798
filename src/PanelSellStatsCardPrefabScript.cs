/*
 * Shows a card's image, name and stats on the sell screen and lets the player either close it or
 * open the price dialog for that card. The card object must be set by the opener before Start. The
 * dialog receives this panel as previousScreen and destroys it after the sale attempt, so a sale
 * closes both. ClickReturn only closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSellStatsCardPrefabScript : MonoBehaviour
{
	[HideInInspector]
	public CharacterItemCardObject characterItemCardObject;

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
	public Image imageCard;
	public GameObject panelSellInfoValueItemPrefab;

	void Start ()
	{
		// The image comes from the card database by item id. All the other values are read
		// straight from the card's own item object.
		imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get (characterItemCardObject.ItemCardObject.ItemObject.Id).ItemCardImage;

		textName.text = characterItemCardObject.ItemCardObject.ItemObject.Name;

		textStrengthValue.text = characterItemCardObject.ItemCardObject.Strength.ToString();
		textAgilityValue.text = characterItemCardObject.ItemCardObject.Agility.ToString();
		textIntelligenceValue.text = characterItemCardObject.ItemCardObject.Intelligence.ToString();
		textHpValue.text = characterItemCardObject.ItemCardObject.Hp.ToString();
		textDamageValue.text = characterItemCardObject.ItemCardObject.Dmg.ToString();
		textArmorValue.text = characterItemCardObject.ItemCardObject.Armor.ToString();
		textMagicArmorValue.text = characterItemCardObject.ItemCardObject.MagicArmor.ToString();
		// Chance stats get a "%" suffix, and the critical multiplier gets an "x" prefix. For
		// example, 2 reads "x2".
		textEvadeValue.text = characterItemCardObject.ItemCardObject.EvadeChance.ToString() + "%";
		textCriticalChanceValue.text = characterItemCardObject.ItemCardObject.CriticalChance.ToString() + "%";
		textCriticalMultiplierValue.text = "x" + characterItemCardObject.ItemCardObject.CriticalMultiplier.ToString();
		textBlockChanceValue.text = characterItemCardObject.ItemCardObject.BlockChance.ToString() + "%";
	}

	public void ClickReturn ()
	{
		Destroy (gameObject);
	}

	public void ClickSellCard ()
	{
		GameObject newInstance = Instantiate (panelSellInfoValueItemPrefab);
		// Only the card field is set, so the dialog takes its card branch and sells a single card.
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().characterItemCardObject = characterItemCardObject;
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().previousScreen = gameObject;
		// The dialog is placed under PanelMain, not under this panel, so it is not a child of this
		// panel when this panel is destroyed.
		newInstance.GetComponent<RectTransform>().SetParent(GameObject.Find ("PanelMain").transform, false);
	}
}
