/*
 * Holds one merchant stock entry as plain data: private serialized fields for the id, the
 * equipment and rarity references, name, level, gold and stat values, each reached through a
 * property that reads or writes it unchecked.
 */
using UnityEngine;

/// <summary>
/// An equipment item in the merchant's stock; posted back when it is bought.
/// </summary>
public class CharacterItemEquipmentMerchantObject {
	/// <summary>
	/// Serializers that honour [SerializeField], as Unity's does, read these private fields by name
	/// rather than through the properties, so renaming a field changes the key such data must use.
	/// </summary>
	[SerializeField]
	private int id;
	/// <summary>
	/// Reference fields start null, since nothing here creates them; they stay null until set or
	/// filled by a serializer.
	/// </summary>
	[SerializeField]
	private ItemEquipmentObject itemEquipmentObject;
	[SerializeField]
	private EquipmentRarityObject equipmentRarityObject;
	[SerializeField]
	private string name;
	[SerializeField]
	private int level;
	[SerializeField]
	private int gold;
	[SerializeField]
	private float strength;
	[SerializeField]
	private float agility;
	[SerializeField]
	private float intelligence;
	[SerializeField]
	private float hp;
	[SerializeField]
	private float dmg;
	[SerializeField]
	private float armor;
	[SerializeField]
	private float magicArmor;
	/// <summary>
	/// Chance and multiplier values are plain floats, stored as given, with no range or clamping.
	/// </summary>
	[SerializeField]
	private float evadeChance;
	[SerializeField]
	private float criticalChance;
	[SerializeField]
	private float criticalMultiplier;
	[SerializeField]
	private float blockChance;

	/// <summary>
	/// Every property below passes straight through to its field, with no validation or change
	/// notification.
	/// </summary>
	public int Id {
		get { return id; }
		set { id = value; }
	}

	public ItemEquipmentObject ItemEquipmentObject {
		get { return itemEquipmentObject; }
		set { itemEquipmentObject = value; }
	}

	public EquipmentRarityObject EquipmentRarityObject {
		get { return equipmentRarityObject; }
		set { equipmentRarityObject = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public int Level {
		get { return level; }
		set { level = value; }
	}

	public int Gold {
		get { return gold; }
		set { gold = value; }
	}

	public float Strength {
		get { return strength; }
		set { strength = value; }
	}

	public float Agility {
		get { return agility; }
		set { agility = value; }
	}

	public float Intelligence {
		get { return intelligence; }
		set { intelligence = value; }
	}

	public float Hp {
		get { return hp; }
		set { hp = value; }
	}

	public float Dmg {
		get { return dmg; }
		set { dmg = value; }
	}

	public float Armor {
		get { return armor; }
		set { armor = value; }
	}

	public float MagicArmor {
		get { return magicArmor; }
		set { magicArmor = value; }
	}

	public float EvadeChance {
		get { return evadeChance; }
		set { evadeChance = value; }
	}

	public float CriticalChance {
		get { return criticalChance; }
		set { criticalChance = value; }
	}

	public float CriticalMultiplier {
		get { return criticalMultiplier; }
		set { criticalMultiplier = value; }
	}

	public float BlockChance {
		get { return blockChance; }
		set { blockChance = value; }
	}
}
