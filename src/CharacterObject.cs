/*
 * Stores a character's whole record as plain data: id and name, gender, race and class objects, a
 * profession and a quest list, level, experience and energy bounds, combat stats, gold, a
 * description, three long time values and a user id. Every private field is marked for Unity
 * serialization and reached through a get/set property that stores and returns the value
 * unchanged, so nothing here enforces ranges or keeps related fields consistent with each other.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private string name;
	[SerializeField]
	private GenderObject genderObject;
	[SerializeField]
	private RaceObject raceObject;
	[SerializeField]
	private ClassObject classObject;
	[SerializeField]
	private CharacterProfessionObject characterProfessionObject;
	/// <summary>
	/// The quest list is held by reference: the getter hands out the same List, so adding to it
	/// changes this character, and a newly constructed object holds null here until a list is
	/// assigned.
	/// </summary>
	[SerializeField]
	private List<CharacterQuestObject> characterQuestObjects;
	[SerializeField]
	private int level;
	/// <summary>
	/// ExpMin and ExpMax, like EnergyMin and EnergyMax, are floats with no check between them, so
	/// ExpMin may be set above ExpMax.
	/// </summary>
	[SerializeField]
	private float expMin;
	[SerializeField]
	private float expMax;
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
	[SerializeField]
	private float evadeChance;
	[SerializeField]
	private float criticalChance;
	[SerializeField]
	private float criticalMultiplier;
	/// <summary>
	/// blockChance is a double while the other chance stats are floats; an expression mixing
	/// BlockChance with CriticalChance is evaluated in double.
	/// </summary>
	[SerializeField]
	private double blockChance;
	[SerializeField]
	private float energyMin;
	[SerializeField]
	private float energyMax;
	[SerializeField]
	private int gold;
	[SerializeField]
	private string description;
	/// <summary>
	/// The three long time values carry whatever unit and starting point the code that fills them
	/// uses; nothing here converts or validates them.
	/// </summary>
	[SerializeField]
	private long lastEnergyRecoveredTime;
	[SerializeField]
	private long remainingEnergyRecoverTime;
	[SerializeField]
	private long remainingNewVungleTime;
	[SerializeField]
	private int userId;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public GenderObject GenderObject {
		get { return genderObject; }
		set { genderObject = value; }
	}

	public RaceObject RaceObject {
		get { return raceObject; }
		set { raceObject = value; }
	}

	public ClassObject ClassObject {
		get { return classObject; }
		set { classObject = value; }
	}

	/// <summary>
	/// Level is an int with no floor or ceiling; 0 or a negative value is stored as given.
	/// </summary>
	public int Level {
		get { return level; }
		set { level = value; }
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
	
	public int Gold {
		get { return gold; }
		set { gold = value; }
	}

	public List<CharacterQuestObject> CharacterQuestObjects {
		get { return characterQuestObjects; }
		set { characterQuestObjects = value; }
	}

	public CharacterProfessionObject CharacterProfessionObject {
		get { return characterProfessionObject; }
		set { characterProfessionObject = value; }
	}

	public float ExpMin {
		get { return expMin; }
		set { expMin = value; }
	}

	public float ExpMax {
		get { return expMax; }
		set { expMax = value; }
	}
	
	public float EnergyMin {
		get { return energyMin; }
		set { energyMin = value; }
	}
	
	public float EnergyMax {
		get { return energyMax; }
		set { energyMax = value; }
	}

	public double BlockChance {
		get { return blockChance; }
		set { blockChance = value; }
	}

	public string Description {
		get { return description; }
		set { description = value; }
	}

	public long LastEnergyRecoveredTime {
		get { return lastEnergyRecoveredTime; }
		set { lastEnergyRecoveredTime = value; }
	}

	public long RemainingEnergyRecoverTime {
		get { return remainingEnergyRecoverTime; }
		set { remainingEnergyRecoverTime = value; }
	}

	public long RemainingNewVungleTime {
		get { return remainingNewVungleTime; }
		set { remainingNewVungleTime = value; }
	}

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}
}
