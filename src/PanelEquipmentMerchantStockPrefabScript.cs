/*
 * Fills one row of an equipment trade list and opens a stats panel for it. A row shows either an
 * item from the merchant's stock or one of the character's items offered for sale, depending on
 * which reference its creator assigned. Start takes sprites from the AppManager type and rarity
 * databases and writes the name, gold cost and required level into the text fields. ShowStats
 * creates the stats panel, hands it both item references and places it under the PanelMain object
 * found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelEquipmentMerchantStockPrefabScript : MonoBehaviour
{
    public GameObject panelStatsEquipmentMerchantPrefab;
    private GameObject _panelMain;
    public Text textLevelRequired;
    public Text textDescItem;
    public Text textCostItem;
    public GameObject panelImageRarity;
    public Image imageItem;
    public CharacterItemEquipmentObject characterItemEquipmentObject;
    public CharacterItemEquipmentMerchantObject characterItemEquipmentMerchantObject;

	void Awake()
    {
	    _panelMain = GameObject.Find("PanelMain");
	}

	void Start()
    {
        // The merchant item wins when both references are set; with neither set, Start leaves the
        // row's fields as the prefab has them.
        if (characterItemEquipmentMerchantObject != null) // Load item merchant in stock
        {
            imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentMerchantObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
            panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentMerchantObject.EquipmentRarityObject.Id).ItemEquipmentImage;
            textDescItem.text = characterItemEquipmentMerchantObject.Name;
            textCostItem.text = characterItemEquipmentMerchantObject.Gold.ToString();
            textLevelRequired.text = "Level required: " + characterItemEquipmentMerchantObject.Level.ToString();
        }
        else // Load item to sell
        {
            if(characterItemEquipmentObject != null)
            {
                imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
                panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
                // Items for sale use the object's ToString() as their description, while merchant
                // stock shows its Name.
                textDescItem.text = characterItemEquipmentObject.ToString();
                textCostItem.text = characterItemEquipmentObject.Gold.ToString();
                textLevelRequired.text = "Level required: " + characterItemEquipmentObject.Level.ToString();
            }
        }
	}

    public void ShowStats()
    {
        GameObject _panelStatsEquipmentMerchantGameObject = Instantiate(panelStatsEquipmentMerchantPrefab);
        // Both references are passed as they are, so the stats panel receives null for whichever
        // kind this row does not hold.
        _panelStatsEquipmentMerchantGameObject.GetComponent<PanelStatsEquipmentMerchantScript>().characterItemEquipmentMerchantObject = characterItemEquipmentMerchantObject;
        _panelStatsEquipmentMerchantGameObject.GetComponent<PanelStatsEquipmentMerchantScript>().characterItemEquipmentObject = characterItemEquipmentObject;
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the new parent.
        _panelStatsEquipmentMerchantGameObject.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }
}
