/*
 * A row for one piece of equipment in the refine list, showing its rarity frame, its type icon and
 * the text from the item's ToString. Clicking it makes the item the one to refine in the panel
 * tagged TagPanelRefinePrefab and highlights this row.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelItemEquipmentRefineBlacksmithPrefabScript : MonoBehaviour
{
    public CharacterItemEquipmentObject characterItemEquipmentObject;
    public GameObject panelImageRarity;
    public Image ImageItem;
    public Text textDescItem;

    // Use this for initialization
    void Start ()
    {
        panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        ImageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        textDescItem.text = characterItemEquipmentObject.ToString();
    }

    public void Click()
    {
        var panelRefine = GameObject.FindWithTag("TagPanelRefinePrefab");

        panelRefine.GetComponent<PanelRefinePrefabScript>().SetItemToRefine(characterItemEquipmentObject);

        // SetItemToRefine has already reset every row's tint, so setting this row's color
        // afterwards leaves it the only highlighted row.
        gameObject.GetComponent<Image>().color = new Color(100, 100, 100, 0.65f);
    }
}
