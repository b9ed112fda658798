/*
 * Shows the stats of one equipment item, with the type icon and rarity image looked up in
 * databases by id. isCraftScene defaults to true, which also shows the experience gained, and
 * callers set experience and the item before Start. On closing, the panel refreshes either the
 * craft scene or the tagged craft panel's materials, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelStatsItemEquipmentCraftedPrefabScript : MonoBehaviour {
	
	public Image imageTypeItem;
	public GameObject panelImageRarity, panelExperience;
	public Text textExperience, textNameEquip, textStrengthValue, textAgilityValue;
	public Text textIntelligenceValue, textHpValue, textDamageValue, textArmorValue;
	public Text textMagicArmorValue, textEvadeValue, textCriticalChanceValue, textCriticalMultiplierValue;
	public Text textBlockChanceValue;
	
	[HideInInspector]
	public int experience;
	[HideInInspector]
	public bool isCraftScene = true;

	public CharacterItemEquipmentObject characterItemEquipmentObject;
	
	// Use this for initialization
	void Start () {
		imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get (characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
		
		// GetComponentInChildren returns the first Image on the rarity panel or its children, and
		// the rarity sprite goes to that Image.
		panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get (characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
		panelExperience.SetActive (isCraftScene);
		if (isCraftScene) {
			textExperience.text = experience.ToString ();
		}
		textNameEquip.text = characterItemEquipmentObject.ToString ();
		textStrengthValue.text = characterItemEquipmentObject.Strength.ToString ();
		textAgilityValue.text = characterItemEquipmentObject.Agility.ToString ();
		textIntelligenceValue.text = characterItemEquipmentObject.Intelligence.ToString ();
		textHpValue.text = characterItemEquipmentObject.Hp.ToString ();
		textDamageValue.text = characterItemEquipmentObject.Dmg.ToString ();
		textArmorValue.text = characterItemEquipmentObject.Armor.ToString ();
		textMagicArmorValue.text = characterItemEquipmentObject.MagicArmor.ToString ();
		// Chance stats get a percent sign and the critical multiplier gets an x prefix, so a
		// CriticalMultiplier of 2 shows as "x2".
		textEvadeValue.text = characterItemEquipmentObject.EvadeChance.ToString () + "%";
		textCriticalChanceValue.text = characterItemEquipmentObject.CriticalChance.ToString () + "%";
		textCriticalMultiplierValue.text = "x" + characterItemEquipmentObject.CriticalMultiplier.ToString ();
		textBlockChanceValue.text = characterItemEquipmentObject.BlockChance.ToString () + "%";
	}

	public void ClickReturn(){
		// The refresh runs before Destroy, so the screen behind is updated as this panel closes.
		if (isCraftScene) {
            Camera.main.GetComponent<CraftScript> ().UpdateCraftScene();
		} else {
			GameObject.FindWithTag("TagPanelCraftPrefab").GetComponent<PanelCraftPrefabScript>().LoadMaterials();
		}
		Destroy (gameObject);
	}
	
}
