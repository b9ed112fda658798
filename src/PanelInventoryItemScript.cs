/*
 * Shows one entry of an equipment inventory list and opens a stats panel for it. Start picks
 * between two displays. A real item, where the item and its ItemEquipmentObject are both set,
 * shows that item's description, type sprite and rarity frame. Any other entry stands for the
 * equipped slot and shows either the equipped item or an "Unequip" choice. ClickShowStatsItem
 * opens the stats panel only for a real item; it passes the item, the currently equipped one, the
 * origin screen and the main camera object, and parents the panel under PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInventoryItemScript : MonoBehaviour
{
    [HideInInspector]
    public GameObjectUtil.FROM_SCREEN fromScreen;
    public Text textDescription;
    public Image imageItem;
    public GameObject panelStatsEquipmentPrefab;
    public GameObject panelImageRarity;
    public CharacterItemEquipmentObject characterItemEquipmentObject;
    /// <summary>
    /// Read by LoadInfoEquippedItem for the slot display and passed on to the stats panel together
    /// with the listed item.
    /// </summary>
    public CharacterItemEquipmentObject characterItemEquipmentObjectEquipped;
    [HideInInspector]
    public int equipmentTypeId;
    private GameObject _panelMain;

    void Awake()
    {
        _panelMain = GameObject.Find("PanelMain");
    }

    void Start()
    {
        if (characterItemEquipmentObject != null && characterItemEquipmentObject.ItemEquipmentObject != null)
        {
            LoadInfoItem();
        }
        else
        {
            LoadInfoEquippedItem();
        }
    }

    private void LoadInfoEquippedItem()
    {
        if (characterItemEquipmentObjectEquipped != null &&
            characterItemEquipmentObjectEquipped.ItemEquipmentObject != null)
        {
            textDescription.text = characterItemEquipmentObjectEquipped.ToString();
            panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObjectEquipped.EquipmentRarityObject.Id).ItemEquipmentImage;
        }
        else
        {
            textDescription.text = "Unequip";
            // With nothing equipped, the common rarity supplies the frame sprite.
            panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get((int)GameObjectUtil.ID_RARITY.COMMON).ItemEquipmentImage;
        }
        
        // Runs in both branches, so the slot picture always follows equipmentTypeId, even when
        // nothing is equipped.
        imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(equipmentTypeId).EquipmentImage;
    }

    private void LoadInfoItem()
    {
        textDescription.text = characterItemEquipmentObject.ToString();
        imageItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
    }

    public void ClickShowStatsItem()
    {
        // An equipped-slot entry has no item of its own, so clicking it opens nothing.
        if (characterItemEquipmentObject != null && characterItemEquipmentObject.ItemEquipmentObject != null)
        {
            GameObject panelStatsEquipmentGameObject = Instantiate(panelStatsEquipmentPrefab);
            panelStatsEquipmentGameObject.GetComponent<PanelStatsEquipmentScript>().characterItemEquipmentObject = characterItemEquipmentObject;
            panelStatsEquipmentGameObject.GetComponent<PanelStatsEquipmentScript>().characterItemEquipmentObjectEquiped = characterItemEquipmentObjectEquipped;
            panelStatsEquipmentGameObject.GetComponent<PanelStatsEquipmentScript>().inventoryGameObject = Camera.main.gameObject;
            panelStatsEquipmentGameObject.GetComponent<PanelStatsEquipmentScript>().fromScreen = fromScreen;
            panelStatsEquipmentGameObject.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
        }
    }
}
