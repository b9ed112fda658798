/*
 * Fills a material row on start with its quantity and the image from the material database entry
 * for its item id. The looked-up entry is kept in a public field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMaterialItemPrefabScript : MonoBehaviour
{
	public CharacterItemMaterialObject characterItemMaterialObject;
	public Text quantity;
	public Image imageItem;
	public ItemMaterialScriptableObjectResource itemMaterialScriptableObjectResource;

	void Start ()
	{
		// The database entry is stored before its image is read, so the sprite and any later use
		// share one lookup.
		itemMaterialScriptableObjectResource = AppManager.instance.itemMaterialObjectDatabase.Get(characterItemMaterialObject.ItemMaterialObject.ItemObject.Id);
		quantity.text = characterItemMaterialObject.Quantity.ToString();
		imageItem.sprite = itemMaterialScriptableObjectResource.ItemMaterialImage;
	}
}
