using UnityEngine;

/// <summary>
/// Base record of every item: equipment, material or card. Id is also the key into the card
/// and material catalogues.
/// </summary>
public class ItemObject {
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
