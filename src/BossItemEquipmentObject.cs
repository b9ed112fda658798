/*
 * Pairs one ItemEquipmentObject with eleven double stat values, each in a private [SerializeField]
 * field behind an unchecked get/set property; BossObject holds a list of these.
 */
using UnityEngine;

public class BossItemEquipmentObject
{
		
	[SerializeField]
	ItemEquipmentObject itemEquipmentObject;
	/// <summary>
	/// The stats are double here, while CharacterItemEquipmentObject keeps the same stats as float,
	/// so copying one into the other needs an explicit cast that can round the value.
	/// </summary>
	[SerializeField]
	double strength;
	[SerializeField]
	double agility;	
	[SerializeField]
	double intelligence;
	[SerializeField]
	double hp;
	[SerializeField]
	double dmg;
	[SerializeField]
	double armor;
	[SerializeField]
	double magicArmor;
	/// <summary>
	/// No range is enforced on the chance fields; any double, negative or large, is kept as set.
	/// </summary>
	[SerializeField]
	double evadeChance;
	[SerializeField]
	double criticalChance;
	[SerializeField]
	double criticalMultiplier;
	[SerializeField]
	double blockChance;

	public ItemEquipmentObject ItemEquipmentObject {
		get {
			return itemEquipmentObject;
		}
		set {
			itemEquipmentObject = value;
		}
	}

	public double Strength {
		get {
			return strength;
		}
		set {
			strength = value;
		}
	}

	public double Agility {
		get {
			return agility;
		}
		set {
			agility = value;
		}
	}

	public double Intelligence {
		get {
			return intelligence;
		}
		set {
			intelligence = value;
		}
	}

	public double Hp {
		get {
			return hp;
		}
		set {
			hp = value;
		}
	}

	public double Dmg {
		get {
			return dmg;
		}
		set {
			dmg = value;
		}
	}

	public double Armor {
		get {
			return armor;
		}
		set {
			armor = value;
		}
	}

	public double MagicArmor {
		get {
			return magicArmor;
		}
		set {
			magicArmor = value;
		}
	}

	public double EvadeChance {
		get {
			return evadeChance;
		}
		set {
			evadeChance = value;
		}
	}

	public double CriticalChance {
		get {
			return criticalChance;
		}
		set {
			criticalChance = value;
		}
	}

	public double CriticalMultiplier {
		get {
			return criticalMultiplier;
		}
		set {
			criticalMultiplier = value;
		}
	}

	public double BlockChance {
		get {
			return blockChance;
		}
		set {
			blockChance = value;
		}
	}
}
