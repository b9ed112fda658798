/*
 * Shows an equipment item's seven stats and how refining changes each one. For each stat, the
 * label first gets the current value. Then GameObjectUtil.SetDifferenceText receives the refined
 * total, which is the current value plus the refine bonus, together with the current value.
 * ClickReturn reloads the refine list only when isRefineScene is set, then closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStatsItemRefinedPrefabScript : MonoBehaviour {

	public Text textStrengthValue;
	public Text textAgilityValue;
	public Text textIntelligenceValue;
	public Text textHpValue;
	public Text textDamageValue;
	public Text textArmorValue;
	public Text textMagicArmorValue;
	public CharacterItemEquipmentObject characterItemEquipmentObject;
	public CharacterItemEquipmentRefineObject characterItemEquipmentRefineObject;
	/// <summary>
	/// Defaults to true. A spawner outside the refine screen must set it false, since otherwise
	/// ClickReturn looks for RefineScript on the main camera.
	/// </summary>
	public bool isRefineScene = true;

	void Start () {
		
		// Both objects must be set before Start. For example, Strength 12 with a refine Strength
		// of 3 passes 15 as the new value and 12 as the old one.
		textStrengthValue.text = characterItemEquipmentObject.Strength.ToString();
		GameObjectUtil.SetDifferenceText(textStrengthValue,(characterItemEquipmentObject.Strength + characterItemEquipmentRefineObject.Strength),characterItemEquipmentObject.Strength);

		textAgilityValue.text = characterItemEquipmentObject.Agility.ToString();
		GameObjectUtil.SetDifferenceText(textAgilityValue,(characterItemEquipmentObject.Agility + characterItemEquipmentRefineObject.Agility),characterItemEquipmentObject.Agility);

		textIntelligenceValue.text = characterItemEquipmentObject.Intelligence.ToString();
		GameObjectUtil.SetDifferenceText(textIntelligenceValue,(characterItemEquipmentObject.Intelligence + characterItemEquipmentRefineObject.Intelligence),characterItemEquipmentObject.Intelligence);
		
		textHpValue.text = characterItemEquipmentObject.Hp.ToString();
		GameObjectUtil.SetDifferenceText(textHpValue,(characterItemEquipmentObject.Hp + characterItemEquipmentRefineObject.Hp),characterItemEquipmentObject.Hp);
		
		textDamageValue.text = characterItemEquipmentObject.Dmg.ToString();
		GameObjectUtil.SetDifferenceText(textDamageValue,(characterItemEquipmentObject.Dmg + characterItemEquipmentRefineObject.Dmg),characterItemEquipmentObject.Dmg);
		
		textArmorValue.text = characterItemEquipmentObject.Armor.ToString();
		GameObjectUtil.SetDifferenceText(textArmorValue,(characterItemEquipmentObject.Armor + characterItemEquipmentRefineObject.Armor),characterItemEquipmentObject.Armor);
		
		textMagicArmorValue.text = characterItemEquipmentObject.MagicArmor.ToString();
		GameObjectUtil.SetDifferenceText(textMagicArmorValue,(characterItemEquipmentObject.MagicArmor + characterItemEquipmentRefineObject.MagicArmor),characterItemEquipmentObject.MagicArmor);

	}

	public void ClickReturn () {

		if (isRefineScene) {
			// The list is reloaded through RefineScript before this panel is destroyed.
			Camera.main.gameObject.GetComponent<RefineScript>().LoadListItems();
		}
		Destroy(this.gameObject);

	}
}
