/*
 * Attaches a set of stat values to an item: the same strength, agility, intelligence, hp, damage,
 * armor, magic armor, evade, critical and block fields that CharacterObject has, but all held as
 * doubles.
 */
using UnityEngine;

public class ItemCardObject {
	[SerializeField]
	private ItemObject itemObject;
	/// <summary>
	/// Because CharacterObject's matching stats other than BlockChance are floats,
	/// character.Strength = character.Strength + card.Strength does not compile without a cast to
	/// float.
	/// </summary>
	[SerializeField]
	private double strength;
	[SerializeField]
	private double agility;
	[SerializeField]
	private double intelligence;
	[SerializeField]
	private double hp;
	[SerializeField]
	private double dmg;
	[SerializeField]
	private double armor;
	[SerializeField]
	private double magicArmor;
	[SerializeField]
	private double evadeChance;
	[SerializeField]
	private double criticalChance;
	[SerializeField]
	private double criticalMultiplier;
	[SerializeField]
	private double blockChance;

	public ItemObject ItemObject {
		get { return itemObject; }
		set { itemObject = value; }
	}	

	public double Strength {
		get { return strength; }
		set { strength = value; }
	}

	public double Agility {
		get { return agility; }
		set { agility = value; }
	}

	public double Intelligence {
		get { return intelligence; }
		set { intelligence = value; }
	}

	public double Hp {
		get { return hp; }
		set { hp = value; }
	}

	public double Dmg {
		get { return dmg; }
		set { dmg = value; }
	}

	public double Armor {
		get { return armor; }
		set { armor = value; }
	}

	public double MagicArmor {
		get { return magicArmor; }
		set { magicArmor = value; }
	}

	public double EvadeChance {
		get { return evadeChance; }
		set { evadeChance = value; }
	}

	public double CriticalChance {
		get { return criticalChance; }
		set { criticalChance = value; }
	}
	/// <summary>
	/// No value is range-checked; a negative chance or multiplier is stored as given.
	/// </summary>
	public double CriticalMultiplier {
		get { return criticalMultiplier; }
		set { criticalMultiplier = value; }
	}

	public double BlockChance {
		get { return blockChance; }
		set { blockChance = value; }
	}
}
