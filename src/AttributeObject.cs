using UnityEngine;

/// <summary>
/// The main attribute of a class or skill; TYPE gives the ids: 1 strength, 2 agility, 3 intelligence.
/// </summary>
public class AttributeObject {
	public enum TYPE { UNDEFINED, STRENGTH, AGILITY, INTELLIGENCE }

	[SerializeField]
	private int id;

	public int Id {
		get { return id; }
		set { id = value; }
	}
}
