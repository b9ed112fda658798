using UnityEngine;

/// <summary>
/// A quest of the catalogue.
/// </summary>
public class QuestObject {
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
}
