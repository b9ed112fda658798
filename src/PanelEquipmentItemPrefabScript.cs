/*
 * Fills an equipment row on start with the item's own text form, an icon looked up by equipment
 * type id, and a rarity background looked up by rarity id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelEquipmentItemPrefabScript : MonoBehaviour
{
	public CharacterItemEquipmentObject characterItemEquipmentObject;
	public Text descriptionItem;
	public Image imageItem;
	public GameObject panelImage;

	void Start ()
	{
		descriptionItem.text = characterItemEquipmentObject.ToString();
		imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
		// GetComponentInChildren checks panelImage itself before its children, so an Image on
		// panelImage gets the rarity sprite first.
		panelImage.GetComponentInChildren<Image> ().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get (characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
	}
}
