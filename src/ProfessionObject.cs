using UnityEngine;

/// <summary>
/// A character profession: 1 blacksmith, 2 adventurer, 3 miner. Posted back inside a new CharacterObject.
/// </summary>
public class ProfessionObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private string name;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public string Name {
		get { return name; }
		set { name = value; }
	}

	public bool IsBlacksmith() {
		return id == 1;
	}

	public bool IsAdventure() {
		return id == 2;
	}

	public bool IsMiner() {
		return id == 3;
	}
}
