/*
 * Fills one card row of the auction buy list from an assigned auction record and, on click, opens
 * the card stats panel for that same record.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel buy item card prefab script.
/// </summary>
public class PanelBuyItemCardPrefabScript : MonoBehaviour {

    #region Attributes

    [HideInInspector]
    public CharacterItemCardAuctionObject characterItemCardAuctionObject;
    public GameObject panelBuyItemCardStatsPrefab;
    public Image imageType;
    public Text textName;
    public Text textPriceGold;
    public Text textPriceCrystal;

    #endregion

    #region Methods

    // Use this for initialization
    void Start() {
        // Start reads the record without a null check, so it must be assigned before Start runs;
        // the sprite comes from the card database, keyed by the item id.
        imageType.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterItemCardAuctionObject.ItemCardObject.ItemObject.Id).ItemCardImage;
        textName.text = characterItemCardAuctionObject.ItemCardObject.ItemObject.Name;
        textPriceGold.text = characterItemCardAuctionObject.GoldAuction.ToString();
        textPriceCrystal.text = characterItemCardAuctionObject.CrystalAuction.ToString();
    }

    /// <summary>
    /// Click this instance.
    /// </summary>
    public void Click() {
        GameObject panelBuyItemCardStats = Instantiate(panelBuyItemCardStatsPrefab);
        //Seta os dados necessarios para a tela do panelBuyItemCardStatsPrefab
        panelBuyItemCardStats.GetComponent<PanelBuyItemCardStatsPrefabScript>().characterItemCardAuctionObject = characterItemCardAuctionObject;
        // Parented under the object named PanelMain with worldPositionStays false, so the new
        // panel keeps its prefab's local layout instead of its world placement.
        panelBuyItemCardStats.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform, false);
    }

    #endregion
}
