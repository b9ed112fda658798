using UnityEngine;

/// <summary>
/// Equipment type, GameObjectUtil.ID_TYPE_EQUIPMENT 1 to 9.
/// </summary>
public class EquipmentTypeObject {
	[SerializeField]
	private int id;

	public int Id {
		get { return id; }
		set { id = value; }
	}
}
