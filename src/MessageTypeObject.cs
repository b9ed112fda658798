using UnityEngine;

/// <summary>
/// Message type: 1 player, 2 auction, 3 pvp, 4 blacksmith, 5 system.
/// </summary>
public class MessageTypeObject {
	[SerializeField]
	private int id;

	public int Id {
		get { return id; }
		set { id = value; }
	}
}
