/*
 * One card entry in a list. Start looks up the card image by item id and writes the card's name. A
 * click opens a card stats panel under PanelMain and passes it both the card and the screen it
 * came from.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInventoryCardItemPrefabScript : MonoBehaviour {

	public CharacterItemCardObject characterItemCardObject;
	public Text descriptionCard;
	public Image imageCard, imageIsEquipped;
	public GameObject panelInventoryStatsCardPrefab;
	public int quantity = 1;
	[HideInInspector]
	public GameObjectUtil.FROM_SCREEN fromScreen;

	private GameObject _panelMaster;
	
	// Use this for initialization
	void Start () {
		_panelMaster = GameObject.Find("PanelMain");
		imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get (characterItemCardObject.ItemCardObject.ItemObject.Id).ItemCardImage;
		// Only the CARD screen shows the stack count, such as "Name (x3)" for a quantity of 3,
		// along with the equipped marker; other screens show the name alone.
		if (fromScreen == GameObjectUtil.FROM_SCREEN.CARD) {
			descriptionCard.text = characterItemCardObject.ItemCardObject.ItemObject.Name + " (x" + quantity + ")";
			if (characterItemCardObject.Equiped) 
				imageIsEquipped.gameObject.SetActive (true);
		} else {
			descriptionCard.text = characterItemCardObject.ItemCardObject.ItemObject.Name;
		}
	}
	
	public void Click(){
		GameObject panelStatsCard = Instantiate (panelInventoryStatsCardPrefab);
		panelStatsCard.GetComponent<PanelInventoryStatsCardScript> ().characterItemCardObject = characterItemCardObject;
		panelStatsCard.GetComponent<PanelInventoryStatsCardScript> ().fromScreen = fromScreen;
		
		panelStatsCard.GetComponent<RectTransform> ().SetParent (_panelMaster.transform, false);
	}

}
