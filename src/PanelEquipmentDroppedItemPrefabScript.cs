/*
 * Shows one equipment item that a boss can drop. The rarity frame comes from the boss's equipment
 * rarity, the icon comes from the item's equipment type, and the label is the item name. Both
 * setters must run before Start reads them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelEquipmentDroppedItemPrefabScript : MonoBehaviour 
{
    public GameObject panelImageRarity;
    public Image ImageItem;
    public Text textDescItem;

	private CharacterBossItemEquipmentObject characterBossItemEquipmentObject;
    private BossObject bossObject;

	void Start () 
    {
        // The rarity is taken from the boss record, not from the item record.
        panelImageRarity.GetComponent<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(bossObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        ImageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterBossItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        textDescItem.text = characterBossItemEquipmentObject.ItemEquipmentObject.ItemObject.Name;
    }

    public void SetCharacterBossItemEquipmentObject(CharacterBossItemEquipmentObject characterBossItemEquipmentObject)
    {
        this.characterBossItemEquipmentObject = characterBossItemEquipmentObject;
    }

    public void SetBossObject(BossObject bossObject)
    {
        this.bossObject = bossObject;
    }
}
