/*
 * One material row in the craft panel. It shows how much of the material is owned and, when its
 * quantity field finishes editing, passes the chosen amount to the craft panel found by tag, which
 * then recomputes crafting power.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelItemMaterialCraftBlacksmithPrefabScript : MonoBehaviour
{
    public Image imageItem;
    public Text textQuantity;
    public InputField inputFieldQuantityToCraft;

    [HideInInspector]
    public CharacterItemMaterialObject characterItemMaterialObject;

    /// <summary>
    /// Found by tag in Start, so the craft panel must be tagged TagPanelCraftPrefab and present
    /// when this row starts.
    /// </summary>
    private GameObject _panelCraftPrefab;

    void Start()
    {
        _panelCraftPrefab = GameObject.FindWithTag("TagPanelCraftPrefab");

        textQuantity.text = characterItemMaterialObject.Quantity.ToString();
        imageItem.sprite = AppManager.instance.itemMaterialObjectDatabase.Get(characterItemMaterialObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
    }

    /// <summary>
    /// Empty or non-numeric text counts as 0. Amounts above the quantity owned are clamped to that
    /// quantity. Negative amounts pass through unchanged.
    /// </summary>
    public void OnEndEditQuantityToCraft()
    {
        int quantity;
        int.TryParse(inputFieldQuantityToCraft.text, out quantity);

        if (quantity > characterItemMaterialObject.Quantity)
        {
            inputFieldQuantityToCraft.text = characterItemMaterialObject.Quantity.ToString();

            quantity = characterItemMaterialObject.Quantity;
        }

		// The clone, not the row's own object, gets the chosen Quantity and is handed to
		// AddMaterial, which keeps it in the slot for its material kind.
		var materialToCraft = characterItemMaterialObject.Clone();
        materialToCraft.Quantity = quantity;

        _panelCraftPrefab.GetComponent<PanelCraftPrefabScript>().AddMaterial(materialToCraft);
    }
}
