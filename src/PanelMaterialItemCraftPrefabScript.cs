/*
 * One material row in crafting. It keeps the owned stack plus a clone set aside for crafting,
 * moves amounts between the two when the quantity field is edited, and pushes the set-aside amount
 * to the object named PanelCraftPower.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelMaterialItemCraftPrefabScript : MonoBehaviour {
	
	public Image imageItem;
	public Text textQuantity;
	public InputField inputFieldQuantityToCraft;
	public CharacterItemMaterialObject characterItemMaterialObject;
	
	private GameObject _panelCraftPower;
	private CharacterItemMaterialObject _materialToCraft;
	
	// Use this for initialization
	void Start () {
		_panelCraftPower = GameObject.Find ("PanelCraftPower");
		imageItem.sprite = AppManager.instance.itemMaterialObjectDatabase.Get (characterItemMaterialObject.ItemMaterialObject.ItemObject.Id).ItemMaterialImage;
		textQuantity.text = characterItemMaterialObject.Quantity.ToString ();
		_materialToCraft = characterItemMaterialObject.Clone ();
		_materialToCraft.Quantity = 0;
	}
	
	void SetCraftPower(){
		_panelCraftPower.GetComponent<PanelCraftPowerScript> ().AddMaterial (_materialToCraft);
		// The field is rewritten with the amount actually set aside, so a clamped entry shows the
		// real value.
		inputFieldQuantityToCraft.text = _materialToCraft.Quantity.ToString ();
	}
	
	public void OnEndEdit(){
		int edittedValue;
		// An empty or non-numeric field is skipped here; a negative amount assigns none of this material.
		if (int.TryParse (inputFieldQuantityToCraft.text, out edittedValue)) {
			if (edittedValue < 0) {
				edittedValue = 0;
			}
			// The two stacks are added to get what is available. With 5 owned and 2 set aside, 7
			// is available: entering 4 leaves 3 owned and 4 set aside, while entering 9 sets aside
			// all 7.
			if (edittedValue > (characterItemMaterialObject.Quantity + _materialToCraft.Quantity)) {
				_materialToCraft.Quantity += characterItemMaterialObject.Quantity;
				characterItemMaterialObject.Quantity = 0;
			} else {
				characterItemMaterialObject.Quantity += _materialToCraft.Quantity;
				_materialToCraft.Quantity = edittedValue;
				characterItemMaterialObject.Quantity -= edittedValue;
			}
			SetCraftPower();
		}
	}
}
