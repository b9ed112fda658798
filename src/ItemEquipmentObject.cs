/*
 * Ties an item to an equipment type and a bossDrop flag, each a plain get/set property; bossDrop
 * is false unless set.
 */
using UnityEngine;

public class ItemEquipmentObject {
	[SerializeField]
	private ItemObject itemObject;
	[SerializeField]
	private EquipmentTypeObject equipmentTypeObject;
	[SerializeField]
	private bool bossDrop;

	public ItemObject ItemObject {
		get { return itemObject; }
		set { itemObject = value; }
	}

	public EquipmentTypeObject EquipmentTypeObject {
		get { return equipmentTypeObject; }
		set { equipmentTypeObject = value; }
	}

	public bool BossDrop {
		get { return bossDrop; }
		set { bossDrop = value; }
	}
}
