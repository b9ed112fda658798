/*
 * Holds one auction listing of a crafting material as plain data: the material, a unit count, a
 * gold price and a crystal price, plus a user id and a character id, each private field reached
 * through a get/set property that stores values unchecked.
 */
using UnityEngine;

public class CharacterItemMaterialAuctionObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private ItemMaterialObject itemMaterialObject;
	[SerializeField]
	private int quantity;
	/// <summary>
	/// Gold and crystal prices are separate ints; nothing here links them or stops either from
	/// being zero or negative.
	/// </summary>
	[SerializeField]
	private int goldAuction;
	[SerializeField]
	private int crystalAuction;
	[SerializeField]
	private int userId;
	[SerializeField]
	private int characterId;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public ItemMaterialObject ItemMaterialObject {
		get { return itemMaterialObject; }
		set { itemMaterialObject = value; }
	}

	public int Quantity {
		get { return quantity; }
		set { quantity = value; }
	}

	public int GoldAuction {
		get { return goldAuction; }
		set { goldAuction = value; }
	}
	
	public int CrystalAuction {
		get { return crystalAuction; }
		set { crystalAuction = value; }
	}

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}
	
	public int CharacterId {
		get { return characterId; }
		set { characterId = value; }
	}
}
