/*
 * One row in the list of the character's cards that can be sold, showing the card picture and its
 * name with the owned quantity, such as "Name (3)". Clicking the row opens the card's sell stats
 * panel under "PanelMain" with the same card object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSellItemCardPrefabScript : MonoBehaviour {

	[HideInInspector]public CharacterItemCardObject characterItemCardObject;

	public Image imageType;
	public Text textName;

	public GameObject panelSellStatsCardPrefab;

	void Start () {

		imageType.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterItemCardObject.ItemCardObject.ItemObject.Id).ItemCardImage;
		textName.text = characterItemCardObject.ItemCardObject.ItemObject.Name + " (" + characterItemCardObject.Quantity + ")";
	}
	
	public void Click()
	{	
		GameObject panelSellStatsCard = Instantiate(panelSellStatsCardPrefab);

		panelSellStatsCard.GetComponent<PanelSellStatsCardPrefabScript>().characterItemCardObject = characterItemCardObject;
		panelSellStatsCard.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform,false);
	}
}
