/*
 * Ties an ItemEquipmentObject to a boss through an int BossId instead of a BossObject reference,
 * so only the boss's id is held here.
 */
using UnityEngine;

public class CharacterBossItemEquipmentObject
{	
    [SerializeField]
    int bossId;
    [SerializeField]
    ItemEquipmentObject itemEquipmentObject;

    public int BossId {
        get {
            return bossId;
        }

        set {
            bossId = value;
        }
    }

    public ItemEquipmentObject ItemEquipmentObject {
        get {
            return itemEquipmentObject;
        }

        set {
            itemEquipmentObject = value;
        }
    }
}
