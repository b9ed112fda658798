/*
 * Describes a character class by id and name, an attribute object, and three double values named
 * per stat with Lvl, each a plain get/set property.
 */
using UnityEngine;

public class ClassObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private string name;
	[SerializeField]
	private AttributeObject attributeObject;
	/// <summary>
	/// The three Lvl values are doubles while CharacterObject keeps its stats as floats, so
	/// assigning one to the other needs an explicit cast.
	/// </summary>
	[SerializeField]
	private double strengthLvl;
	[SerializeField]
	private double agilityLvl;
	[SerializeField]
	private double intelligenceLvl;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public AttributeObject AttributeObject {
		get { return attributeObject; }
		set { attributeObject = value; }
	}

	public double StrengthLvl {
		get { return strengthLvl; }
		set { strengthLvl = value; }
	}

	public double AgilityLvl {
		get { return agilityLvl; }
		set { agilityLvl = value; }
	}

	public double IntelligenceLvl {
		get { return intelligenceLvl; }
		set { intelligenceLvl = value; }
	}
}
