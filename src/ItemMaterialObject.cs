/*
 * Wraps an item with an int craftPower, which CharacterItemMaterialObject.Clone copies across.
 */
using UnityEngine;

public class ItemMaterialObject {
	[SerializeField]
	private ItemObject itemObject;
	[SerializeField]
	private int craftPower;

	public ItemObject ItemObject {
		get { return itemObject; }
		set { itemObject = value; }
	}

	public int CraftPower {
		get { return craftPower; }
		set { craftPower = value; }
	}
}
