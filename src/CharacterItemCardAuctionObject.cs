/*
 * Describes an auctioned stack of item cards: its id, the ItemCardObject, a quantity, separate
 * gold and crystal prices, and the int ids of the user and character behind it. Every field has an
 * unchecked get/set property.
 */
using UnityEngine;

public class CharacterItemCardAuctionObject
{	
    [SerializeField]
    private int id;
    [SerializeField]
    ItemCardObject itemCardObject;
    [SerializeField]
    int quantity;
    /// <summary>
    /// GoldAuction and CrystalAuction are independent ints; neither is derived from the other or
    /// from Quantity, and no per-card price is computed here.
    /// </summary>
    [SerializeField]
    int goldAuction;
    [SerializeField]
    int crystalAuction;
	[SerializeField]
    int userId;
	[SerializeField]
    int characterId;

    public int Id {
        get {
            return id;
        }

        set {
            id = value;
        }
    }

    public ItemCardObject ItemCardObject {
        get {
            return itemCardObject;
        }

        set {
            itemCardObject = value;
        }
    }
		
	public int Quantity {
		get {
			return quantity;
		}

		set {
			quantity = value;
		}
	}

    public int GoldAuction {
        get {
            return goldAuction;
        }

        set {
            goldAuction = value;
        }
    }

    public int CrystalAuction {
        get {
            return crystalAuction;
        }

        set {
            crystalAuction = value;
        }
    }

    public int UserId {
        get {
            return userId;
        }

        set {
            userId = value;
        }
    }

	public int CharacterId {
		get {
			return characterId;
		}

		set {
			characterId = value;
		}
	}
}
