using UnityEngine;

/// <summary>
/// A character race with its base attributes; posted back inside a new CharacterObject.
/// </summary>
public class RaceObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private string name;
	[SerializeField]
	private float strength;
	[SerializeField]
	private float agility;
	[SerializeField]
	private float intelligence;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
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
}
