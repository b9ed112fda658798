/*
 * Fills a card row on start with the card's name and the image the card database holds for that
 * card's item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCardItemPrefabScript : MonoBehaviour
{
	public ItemCardObject itemCardObject;
	public Text descriptionCard;
	public Image imageCard;

	void Start ()
	{
		descriptionCard.text = itemCardObject.ItemObject.Name;	
		// The sprite comes from the shared card database, looked up by item id, not from the card
		// object itself.
		imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get(itemCardObject.ItemObject.Id).ItemCardImage;
	}
}
