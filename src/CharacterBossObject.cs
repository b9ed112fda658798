/*
 * Wraps a BossObject with two pairs of long timers, one pair for gold and one for crystal, each
 * pair holding a total and a remaining value.
 */
using UnityEngine;

public class CharacterBossObject
{	
    [SerializeField]
    private BossObject bossObject;
    /// <summary>
    /// All four timers are stored as given; nothing here counts the remaining values down, compares
    /// them with the totals or fixes their unit, so that is left to the code that sets them.
    /// </summary>
    [SerializeField]
    long timeToAttackGold;
    [SerializeField]
    long timeToAttackCrystal;
    [SerializeField]
    long remainingTimeToAttackGold;
    [SerializeField]
    long remainingTimeToAttackCrystal;

    public BossObject BossObject {
        get {
            return bossObject;
        }

        set {
            bossObject = value;
        }
    }

    public long TimeToAttackGold {
        get {
            return timeToAttackGold;
        }

        set {
            timeToAttackGold = value;
        }
    }

    public long TimeToAttackCrystal {
        get {
            return timeToAttackCrystal;
        }

        set {
            timeToAttackCrystal = value;
        }
    }

    public long RemainingTimeToAttackGold {
        get {
            return remainingTimeToAttackGold;
        }

        set {
            remainingTimeToAttackGold = value;
        }
    }

    public long RemainingTimeToAttackCrystal {
        get {
            return remainingTimeToAttackCrystal;
        }

        set {
            remainingTimeToAttackCrystal = value;
        }
    }
}
