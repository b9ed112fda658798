/*
 * Pairs a material with a stack quantity, and Clone copies it by building fresh nested objects
 * rather than sharing the source's.
 */
using UnityEngine;

public class CharacterItemMaterialObject {
	[SerializeField]
	private ItemMaterialObject itemMaterialObject;
	[SerializeField]
	private int quantity;

	public ItemMaterialObject ItemMaterialObject {
		get { return itemMaterialObject; }
		set { itemMaterialObject = value; }
	}

	public int Quantity {
		get { return quantity; }
		set { quantity = value; }
	}

	/// <summary>
	/// Requires itemMaterialObject and its ItemObject to be non-null, else a NullReferenceException
	/// is thrown; only Id, Name, CraftPower and quantity are copied, so cloning a stack of 5 and
	/// setting the copy's Quantity to 2 leaves the source at 5.
	/// </summary>
	public CharacterItemMaterialObject Clone() {
		CharacterItemMaterialObject characterItemMaterialObject = new CharacterItemMaterialObject();
		characterItemMaterialObject.ItemMaterialObject = new ItemMaterialObject ();
		characterItemMaterialObject.ItemMaterialObject.ItemObject = new ItemObject ();
		characterItemMaterialObject.ItemMaterialObject.ItemObject.Id = this.itemMaterialObject.ItemObject.Id;
		characterItemMaterialObject.ItemMaterialObject.ItemObject.Name = this.itemMaterialObject.ItemObject.Name;
		characterItemMaterialObject.ItemMaterialObject.CraftPower = this.itemMaterialObject.CraftPower;
		characterItemMaterialObject.quantity = this.quantity;
		return characterItemMaterialObject;
	}
}
