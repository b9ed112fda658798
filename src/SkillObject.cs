/*
 * Holds one skill's identity, active flag, attribute type id and a set of double stat values, each
 * in a private serialized field behind a pass-through property. Clone builds a new instance and
 * copies every field one by one, so the copy can be changed without touching the original.
 */
using UnityEngine;

public class SkillObject {
	[SerializeField]
	private int id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string description;

	[SerializeField]
	private bool active;

	[SerializeField]
	private int attributeTypeId;

	/// <summary>
	/// Stat values are doubles with no range limits; nothing here caps a chance at 1 or 100, so the
	/// scale is whatever the data holds.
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

	public int Id { get { return id; } set { id = value; } }
	public string Name { get { return name; } set { name = value; } }
	public string Description { get { return description; } set { description = value; } }
	public bool Active { get { return active; } set { active = value; } }
	public int AttributeTypeId { get { return attributeTypeId; } set { attributeTypeId = value; } }
	public double Strength { get { return strength; } set { strength = value; } }
	public double Agility { get { return agility; } set { agility = value; } }
	public double Intelligence { get { return intelligence; } set { intelligence = value; } }
	public double Hp { get { return hp; } set { hp = value; } }
	public double Dmg { get { return dmg; } set { dmg = value; } }
	public double Armor { get { return armor; } set { armor = value; } }
	public double MagicArmor { get { return magicArmor; } set { magicArmor = value; } }
	public double EvadeChance { get { return evadeChance; } set { evadeChance = value; } }
	public double CriticalChance { get { return criticalChance; } set { criticalChance = value; } }
	public double CriticalMultiplier { get { return criticalMultiplier; } set { criticalMultiplier = value; } }
	public double BlockChance { get { return blockChance; } set { blockChance = value; } }

	/// <summary>
	/// Clone writes fields directly rather than through properties; a field added to the class must
	/// also be copied here, or the clone keeps its default.
	/// </summary>
	public SkillObject Clone() {
		SkillObject s = new SkillObject ();
		s.id = this.id;
		// Strings are shared with the original, which is harmless since .NET strings are
		// immutable.
		s.name = this.name;
		s.description = this.description;
		s.active = this.active;
		s.attributeTypeId = this.attributeTypeId;
		s.strength = this.strength;
		s.agility = this.agility;
		s.intelligence = this.intelligence;
		s.hp = this.hp;
		s.dmg = this.dmg;
		s.armor = this.armor;
		s.magicArmor = this.magicArmor;
		s.evadeChance = this.evadeChance;
		s.criticalChance = this.criticalChance;
		s.criticalMultiplier = this.criticalMultiplier;
		s.blockChance = this.blockChance;

		return s;
	}
}
