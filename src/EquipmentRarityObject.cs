using UnityEngine;

/// <summary>
/// Equipment rarity, GameObjectUtil.ID_RARITY 1 to 6.
/// </summary>
public class EquipmentRarityObject {
	[SerializeField]
	private int id;

	public int Id {
		get { return id; }
		set { id = value; }
	}
}
