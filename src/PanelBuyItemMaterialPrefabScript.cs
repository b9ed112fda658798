/*
 * Fills one material row of the auction buy list and, on click, opens the payment option panel for
 * that material offer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel buy item material prefab script.
/// </summary>
public class PanelBuyItemMaterialPrefabScript : MonoBehaviour {

    #region Attributes

    [HideInInspector]
    public CharacterItemMaterialAuctionObject characterItemMaterialAuctionObject;
    public GameObject panelBuyOptionToPayPrefab;
    public Image imageType;
    public Text textQuantity;
    public Text textPriceGold;
    public Text textPriceCrystal;

    #endregion

    #region Methods

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        // The sprite comes from the material database, keyed by the underlying item id; the record
        // must be assigned before Start, which does no null check.
        imageType.sprite = AppManager.instance.itemMaterialObjectDatabase.Get(characterItemMaterialAuctionObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
        textQuantity.text = characterItemMaterialAuctionObject.Quantity.ToString();
        textPriceGold.text = characterItemMaterialAuctionObject.GoldAuction.ToString();
        textPriceCrystal.text = characterItemMaterialAuctionObject.CrystalAuction.ToString();
    }

    /// <summary>
    /// Click this instance.
    /// </summary>
    public void Click() {
        GameObject panelBuyOptionToPay = Instantiate(panelBuyOptionToPayPrefab);
        //Seta os dados necessarios para a tela do panelBuyOptionToPayPrefab
        panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().characterItemMaterialAuctionObject = characterItemMaterialAuctionObject;
        // Hands this row's own GameObject to the payment panel as beforeScreen, so that panel
        // holds a reference back to the row that opened it.
        panelBuyOptionToPay.GetComponent<PanelBuyOptionToPayPrefabScript>().beforeScreen = gameObject;
        // Same parenting as the other buy rows: placed under PanelMain, keeping its local layout.
        panelBuyOptionToPay.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform, false);
    }

    #endregion
}
