/*
 * One row in the list of the character's equipment that can be sold. Start sets the rarity
 * background, type icon and name from the databases in AppManager. Click opens the sell stats
 * panel for the same item, parented under the object named "PanelMain".
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSellItemEquipmentPrefabScript : MonoBehaviour {
	
	/// <summary>
	/// Must be set by the creator before Start, which reads it without a null check.
	/// </summary>
	[HideInInspector]public CharacterItemEquipmentObject characterItemEquipmentObject;

	public GameObject panelSellStatsEquipmentPrefab;

	public GameObject panelRarity;

	public Image imageType;
	public Text TextName;

	void Start ()
	{	
		panelRarity.GetComponent<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
		imageType.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
		TextName.text = characterItemEquipmentObject.ToString();
	}
	
	public void Click()
	{	
		GameObject panelSellStatsEquipment = Instantiate(panelSellStatsEquipmentPrefab);
		
		panelSellStatsEquipment.GetComponent<PanelSellStatsEquipmentPrefabScript>().characterItemEquipmentObject = characterItemEquipmentObject;
		// worldPositionStays false keeps the panel's prefab layout under its new parent.
		panelSellStatsEquipment.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform,false);
	}
}
