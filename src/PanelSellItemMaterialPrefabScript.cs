/*
 * Shows one owned material stack on the sell screen with its image and its name and quantity.
 * Clicking it opens the price dialog for that stack under PanelMain, and the dialog destroys this
 * row after the sale attempt.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSellItemMaterialPrefabScript : MonoBehaviour
{
	[HideInInspector]
	public CharacterItemMaterialObject characterItemMaterialObject;

	public Image imageType;
	public Text textQuantity;
	public GameObject panelSellInfoValueItemPrefab;

	void Start ()
	{
		imageType.sprite = AppManager.instance.itemMaterialObjectDatabase.Get (characterItemMaterialObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
		textQuantity.text = characterItemMaterialObject.ItemMaterialObject.ItemObject.Name + " (" + characterItemMaterialObject.Quantity + ")";
	}

	public void Click ()
	{
		// The dialog's item and previousScreen are set before its Start runs. Setting only the
		// material field makes the dialog take its material branch.
		GameObject newInstance = Instantiate (panelSellInfoValueItemPrefab);
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().characterItemMaterialObject = characterItemMaterialObject;
		newInstance.GetComponent<PanelSellInfoValueItemPrefabScript> ().previousScreen = gameObject;
		// GameObject.Find returns only an active object named PanelMain, and the dialog is
		// parented there with its local layout kept.
		newInstance.GetComponent<RectTransform>().SetParent(GameObject.Find ("PanelMain").transform, false);
	}
}
