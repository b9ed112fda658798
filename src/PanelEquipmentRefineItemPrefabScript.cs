/*
 * Shows one equipment slot in the refine item list and, when clicked, passes its item to the
 * RefineScript on the main camera. Start fills the slot image from equipmentTypeId, then the
 * rarity frame and the item text, so whoever spawns the prefab must set equipmentTypeId and the
 * item before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelEquipmentRefineItemPrefabScript : MonoBehaviour {

	public Text textDescription;
	public Image imageItem;
	public GameObject panelImageRarity;
	public CharacterItemEquipmentObject characterItemEquipmentObject;
	[HideInInspector]
	public int equipmentTypeId;

	void Start () {

		imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(equipmentTypeId).EquipmentImage;
		// With no item the rarity image falls back to the common rarity.
		panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get((characterItemEquipmentObject != null) ? characterItemEquipmentObject.EquipmentRarityObject.Id : (int)GameObjectUtil.ID_RARITY.COMMON).ItemEquipmentImage;
		textDescription.text = (characterItemEquipmentObject != null) ? characterItemEquipmentObject.ToString() : string.Empty;
	}

	public void ClickSelectItem () {
		// RefineScript resets the list colors first, so the tint set on the next line marks this
		// entry as the selected one.
		Camera.main.gameObject.GetComponent<RefineScript>().SetColorDefaultItemsList();
		this.gameObject.GetComponent<Image>().color = new Color (100, 100, 100, 0.65f);
		Camera.main.gameObject.GetComponent<RefineScript>().characterItemEquipmentObject = characterItemEquipmentObject;
		Camera.main.gameObject.GetComponent<RefineScript>().UpdateItemToRefine();
	}
	
}
