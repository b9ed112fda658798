/*
 * Gathers in one flat type an error flag and message, a server id and many optional payload slots:
 * user and character objects with separate target counterparts, quest, card, equipment, material,
 * refine, skill, auction, profession, message, boss and act objects, several item lists, and plain
 * exp, gold, crystal, quantity, slot and flag values. Each private field is marked for Unity
 * serialization and exposed through a get/set property that stores the value as given. Slots never
 * assigned keep their defaults: null for objects, lists and strings, 0 for ints, false for bools.
 */
using UnityEngine;
using System.Collections.Generic;

public class POSTWebserviceObject {
	/// <summary>
	/// error and success are separate bools; nothing here makes one the opposite of the other, so
	/// both can be false or both true.
	/// </summary>
	[SerializeField]
	private bool error;
	[SerializeField]
	private string message;
	[SerializeField]
	private int serverId;
	[SerializeField]
	private UserObject userObject;
	[SerializeField]
	private CharacterObject characterObject;
	[SerializeField]
	private CharacterQuestObject characterQuestObject;
	[SerializeField]
	private CharacterItemCardObject characterItemCardObject;
	[SerializeField]
	private CharacterItemEquipmentObject characterItemEquipmentObject;
	[SerializeField]
	private CharacterItemEquipmentMerchantObject characterItemEquipmentMerchantObject;
	/// <summary>
	/// Single and list slots of the same kind are distinct fields, e.g. characterItemMaterialObject
	/// and characterItemMaterialObjects; setting one leaves the other untouched.
	/// </summary>
	[SerializeField]
	private List<CharacterItemMaterialObject> characterItemMaterialObjects;
	[SerializeField]
	private CharacterItemMaterialObject characterItemMaterialObject;
	[SerializeField]
	private List<CharacterItemEquipmentObject> characterItemEquipmentObjects;
	[SerializeField]
	private List<CharacterItemCardObject> characterItemCardObjects;
	/// <summary>
	/// The target user and character slots are independent of userObject and characterObject, so
	/// two users and two characters can be held in one object.
	/// </summary>
	[SerializeField]
	private UserObject targetUserObject;
	[SerializeField]
	private CharacterObject targetCharacterObject;
	[SerializeField]
	private int exp;
	[SerializeField]
	private int gold;
	[SerializeField]
	private int crystal;
	[SerializeField]
	private bool success;
	[SerializeField]
	private CharacterItemEquipmentRefineObject characterItemEquipmentRefineObject;
	[SerializeField]
	private CharacterSkillObject characterSkillObject;
	[SerializeField]
	private int slot;
	/// <summary>
	/// These three auction lists, like the three single auction slots further down, split listings
	/// by kind: equipment, card and material.
	/// </summary>
	[SerializeField]
	private List<CharacterItemEquipmentAuctionObject> characterItemEquipmentAuctionObjects;
	[SerializeField]
	private List<CharacterItemCardAuctionObject> characterItemCardAuctionObjects;
	[SerializeField]
	private List<CharacterItemMaterialAuctionObject> characterItemMaterialAuctionObjects;
	[SerializeField]
	private int quantity;
	/// <summary>
	/// buyWithGold and withGold are two separate bools with no link between them; reading one says
	/// nothing about the other.
	/// </summary>
	[SerializeField]
	private bool buyWithGold;
	[SerializeField]
	private CharacterItemEquipmentAuctionObject characterItemEquipmentAuctionObject;
	[SerializeField]
	private CharacterItemCardAuctionObject characterItemCardAuctionObject;
	[SerializeField]
	private CharacterItemMaterialAuctionObject characterItemMaterialAuctionObject;
	[SerializeField]
	private CharacterProfessionObject characterProfessionObject;
	[SerializeField]
	private CharacterMessageObject characterMessageObject;
	[SerializeField]
	private bool withGold;
	[SerializeField]
	private BossObject bossObject;
	[SerializeField]
	private CharacterActObject characterActObject;
	/// <summary>
	/// promotionalCodeId is a string, unlike the int ids elsewhere, so it can hold non-numeric
	/// values and is null when unset.
	/// </summary>
	[SerializeField]
	private string promotionalCodeId;

	public bool Error {
		get { return error; }
		set { error = value; }
	}

	public string Message {
		get { return message; }
		set { message = value; }
	}

	public UserObject UserObject {
		get { return userObject; }
		set { userObject = value; }
	}

	public CharacterObject CharacterObject {
		get { return characterObject; }
		set { characterObject = value; }
	}

	public CharacterQuestObject CharacterQuestObject {
		get { return characterQuestObject; }
		set { characterQuestObject = value; }
	}

	public CharacterItemCardObject CharacterItemCardObject {
		get { return characterItemCardObject; }
		set { characterItemCardObject = value; }
	}

	public UserObject TargetUserObject {
		get { return targetUserObject; }
		set { targetUserObject = value; }
	}

	public CharacterObject TargetCharacterObject {
		get { return targetCharacterObject; }
		set { targetCharacterObject = value; }
	}

	public CharacterItemEquipmentObject CharacterItemEquipmentObject {
		get { return characterItemEquipmentObject; }
		set { characterItemEquipmentObject = value; }
	}

	/// <summary>
	/// Lists are returned by reference, so a caller that adds or removes items changes the list
	/// held here; an unset list is null, so check before iterating.
	/// </summary>
	public List<CharacterItemMaterialObject> CharacterItemMaterialObjects {
		get { return characterItemMaterialObjects; }
		set { characterItemMaterialObjects = value; }
	}

	public int Exp {
		get { return exp; }
		set { exp = value; }
	}
	
	/// <summary>
	/// Gold and Crystal are ints, so they cannot exceed int.MaxValue (2,147,483,647), and unchecked
	/// arithmetic past it wraps to negative.
	/// </summary>
	public int Gold {
		get { return gold; }
		set { gold = value; }
	}

	public List<CharacterItemEquipmentObject> CharacterItemEquipmentObjects {
		get { return characterItemEquipmentObjects; }
		set { characterItemEquipmentObjects = value; }
	}

	public List<CharacterItemCardObject> CharacterItemCardObjects {
		get { return characterItemCardObjects; }
		set { characterItemCardObjects = value; }
	}

	public bool Success {
		get { return success; }
		set { success = value; }
	}

	public CharacterItemEquipmentRefineObject CharacterItemEquipmentRefineObject {
		get { return characterItemEquipmentRefineObject; }
		set { characterItemEquipmentRefineObject = value; }
	}

	public CharacterSkillObject CharacterSkillObject {
		get { return characterSkillObject; }
		set { characterSkillObject = value; }
	}

	public CharacterItemEquipmentMerchantObject CharacterItemEquipmentMerchantObject {
		get { return characterItemEquipmentMerchantObject; }
		set { characterItemEquipmentMerchantObject = value; }
	}

	public int Slot {
		get { return slot; }
		set { slot = value; }
	}
	
	public int Crystal {
		get { return crystal; }
		set { crystal = value; }
	}
	
	public List<CharacterItemEquipmentAuctionObject> CharacterItemEquipmentAuctionObjects {
		get { return characterItemEquipmentAuctionObjects; }
		set { characterItemEquipmentAuctionObjects = value; }
	}

	public List<CharacterItemCardAuctionObject> CharacterItemCardAuctionObjects {
		get { return characterItemCardAuctionObjects; }
		set { characterItemCardAuctionObjects = value; }
	}
	
	public List<CharacterItemMaterialAuctionObject> CharacterItemMaterialAuctionObjects {
		get { return characterItemMaterialAuctionObjects; }
		set { characterItemMaterialAuctionObjects = value; }
	}
	
	public CharacterItemMaterialObject CharacterItemMaterialObject {
		get { return characterItemMaterialObject; }
		set { characterItemMaterialObject = value; }
	}
	
	/// <summary>
	/// Quantity is a plain int kept apart from any quantity inside the material or auction objects
	/// carried alongside it.
	/// </summary>
	public int Quantity {
		get { return quantity; }
		set { quantity = value; }
	}

	public bool BuyWithGold {
		get { return buyWithGold; }
		set { buyWithGold = value; }
	}

	public CharacterItemEquipmentAuctionObject CharacterItemEquipmentAuctionObject {
		get { return characterItemEquipmentAuctionObject; }
		set { characterItemEquipmentAuctionObject = value; }
	}

	public CharacterItemCardAuctionObject CharacterItemCardAuctionObject {
		get { return characterItemCardAuctionObject; }
		set { characterItemCardAuctionObject = value; }
	}

	public CharacterItemMaterialAuctionObject CharacterItemMaterialAuctionObject {
		get { return characterItemMaterialAuctionObject; }
		set { characterItemMaterialAuctionObject = value; }
	}

	public CharacterProfessionObject CharacterProfessionObject {
		get { return characterProfessionObject; }
		set { characterProfessionObject = value; }
	}

	public CharacterMessageObject CharacterMessageObject {
		get { return characterMessageObject; }
		set { characterMessageObject = value; }
	}

	public bool WithGold {
		get { return withGold; }
		set { withGold = value; }
	}

	public BossObject BossObject {
		get { return bossObject; }
		set { bossObject = value; }
	}

	public CharacterActObject CharacterActObject {
		get { return characterActObject; }
		set { characterActObject = value; }
	}

	public string PromotionalCodeId {
		get { return promotionalCodeId; }
		set { promotionalCodeId = value; }
	}

	/// <summary>
	/// ServerId is declared last but backs the serverId field declared near the top, and is read
	/// and written like the other properties.
	/// </summary>
	public int ServerId {
		get { return serverId; }
		set { serverId = value; }
	}
}
