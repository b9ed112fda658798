/*
 * Fills one equipment row of the auction buy list and, on click, opens the equipment stats panel.
 * Start takes the rarity and type sprites from two databases and the prices from the auction
 * record. Click forwards that record together with the equipped-item object to the stats panel,
 * which is then parented under PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel buy item equipment prefab script.
/// </summary>
public class PanelBuyItemEquipmentPrefabScript : MonoBehaviour {

    #region Attributes

    [HideInInspector]
    public CharacterItemEquipmentAuctionObject characterItemEquipmentAuctionObject;
    [HideInInspector]
    public CharacterItemEquipmentObject characterItemEquipmentObjectsEquipped;
    public GameObject panelBuyItemEquipmentStatsPrefab;
    public GameObject panelRarity;
    public Image imageType;
    public Text textName;
    public Text textLevelRequired;
    public Text textPriceGold;
    public Text textPriceCrystal;

    #endregion

    #region Methods

    // Use this for initialization
    void Start() {
        panelRarity.GetComponent<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentAuctionObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        imageType.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentAuctionObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        // The name label uses the auction record's ToString rather than an item name field.
        textName.text = characterItemEquipmentAuctionObject.ToString();
        textLevelRequired.text = "Level required: " + characterItemEquipmentAuctionObject.Level.ToString();
        textPriceGold.text = characterItemEquipmentAuctionObject.GoldAuction.ToString();
        textPriceCrystal.text = characterItemEquipmentAuctionObject.CrystalAuction.ToString();
    }

    /// <summary>
    /// Click this instance.
    /// </summary>
    public void Click() {
        GameObject panelBuyItemEquipmentStats = Instantiate(panelBuyItemEquipmentStatsPrefab);
        // Seta os dados necessarios para a tela do panelBuyItemEquipmentStatsPrefab
        panelBuyItemEquipmentStats.GetComponent<PanelBuyItemEquipmentStatsPrefabScript>().characterItemEquipmentAuctionObject = characterItemEquipmentAuctionObject;
        // Both fields are set before the stats panel's Start can run, since Start is deferred to a
        // later frame.
        panelBuyItemEquipmentStats.GetComponent<PanelBuyItemEquipmentStatsPrefabScript>().characterItemEquipmentObjectEquiped = characterItemEquipmentObjectsEquipped;
        panelBuyItemEquipmentStats.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform, false);
    }

    #endregion
}
