/*
 * Records one attack: a description, a float damage amount, a flag for whether the player made it,
 * and three hit-point readings each for the attacker and the defensor. Every value sits in a
 * private [SerializeField] field behind a plain get/set property, and the class computes nothing
 * from them.
 */
using UnityEngine;

public class AttackObject
{
    [SerializeField]
    private string description;
    [SerializeField]
    private float damage;
    /// <summary>
    /// Stored as given; the class does not use it to decide which side's fields belong to the
    /// player.
    /// </summary>
    [SerializeField]
    private bool playerAttack;

    /// <summary>
    /// The three attacker values are set independently; nothing derives AttackerAtualHp from
    /// AttackerBeforeHp and Damage, or keeps either one between zero and AttackerMaxHp.
    /// </summary>
    [SerializeField]
    private float attackerAtualHp;
    [SerializeField]
    private float attackerMaxHp;
    [SerializeField]
    private float attackerBeforeHp;

    /// <summary>
    /// The defensor readings follow the same unchecked pattern, so any comparison of
    /// DefensorBeforeHp with DefensorAtualHp is left to callers.
    /// </summary>
    [SerializeField]
    private float defensorAtualHp;
    [SerializeField]
    private float defensorMaxHp;
    [SerializeField]
    private float defensorBeforeHp;

    public string Description {
        get {
            return description;
        }

        set {
            description = value;
        }
    }

    public float Damage {
        get {
            return damage;
        }

        set {
            damage = value;
        }
    }

    public bool PlayerAttack {
        get {
            return playerAttack;
        }

        set {
            playerAttack = value;
        }
    }

    public float AttackerAtualHp {
        get {
            return attackerAtualHp;
        }

        set {
            attackerAtualHp = value;
        }
    }
    public float AttackerMaxHp {
        get {
            return attackerMaxHp;
        }

        set {
            attackerMaxHp = value;
        }
    }

    public float AttackerBeforeHp {
        get {
            return attackerBeforeHp;
        }

        set {
            attackerBeforeHp = value;
        }
    }
    public float DefensorAtualHp {
        get {
            return defensorAtualHp;
        }

        set {
            defensorAtualHp = value;
        }
    }

    public float DefensorMaxHp {
        get {
            return defensorMaxHp;
        }

        set {
            defensorMaxHp = value;
        }
    }

    public float DefensorBeforeHp {
        get {
            return defensorBeforeHp;
        }

        set {
            defensorBeforeHp = value;
        }
    }
}
