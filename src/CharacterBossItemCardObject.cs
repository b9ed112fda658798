/*
 * Ties an ItemCardObject to a boss through an int BossId instead of a BossObject reference, so
 * only the boss's id is reachable from here.
 */
using UnityEngine;

public class CharacterBossItemCardObject
{	
    [SerializeField]
    int bossId;
    [SerializeField]
    ItemCardObject itemCardObject;

    public int BossId {
        get {
            return bossId;
        }

        set {
            bossId = value;
        }
    }

    public ItemCardObject ItemCardObject {
        get {
            return itemCardObject;
        }

        set {
            itemCardObject = value;
        }
    }
}
