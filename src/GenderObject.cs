using UnityEngine;

/// <summary>
/// A character gender: 1 male, 2 female.
/// </summary>
public class GenderObject {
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
