/*
 * Gathers the outcome of one battle into a single object: an error flag with a message, the
 * attacker and defensor, the list of attacks, whether it was won, rewards, and related quest and
 * boss records. Every property stores what it is given without copying or checking it. The list
 * fields start as empty lists, so a new object reports no attacks or rewards instead of null,
 * while the character, quest and boss references stay null until set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleObject
{
    /// <summary>
    /// Error and Message are not tied to the other fields, which keep whatever was set whether or
    /// not Error is true.
    /// </summary>
    [SerializeField]
    bool error;
    [SerializeField]
    string message;

    [SerializeField]
    private CharacterObject attacker;
    [SerializeField]
    private CharacterObject defensor;
    /// <summary>
    /// A List keeps insertion order, so reading AttackObjects front to back gives the attacks in
    /// the order they were added.
    /// </summary>
    [SerializeField]
    private List<AttackObject> attackObjects = new List<AttackObject>();

    [SerializeField]
    bool won;
    [SerializeField]
    private List<ItemCardObject> itemCardObjects = new List<ItemCardObject>();
    [SerializeField]
    private List<CharacterItemMaterialObject> characterItemMaterialObjects = new List<CharacterItemMaterialObject>();
    [SerializeField]
    private List<CharacterItemEquipmentObject> characterItemEquipmentObjects = new List<CharacterItemEquipmentObject>();
    [SerializeField]
    private CharacterQuestObject characterQuestObject;
    [SerializeField]
    private CharacterBossObject characterBossObject;

    /// <summary>
    /// ScorePoints and BonusExp default to zero and are stored as given, with no link to Won.
    /// </summary>
    [SerializeField]
    int scorePoints;
    [SerializeField]
    int bonusExp;

    /// <summary>
    /// The getter hands out the stored list itself, so adding or removing entries through it
    /// changes this battle's list; the setter accepts null and replaces the empty default.
    /// </summary>
    public List<AttackObject> AttackObjects {
        get {
            return attackObjects;
        }

        set {
            attackObjects = value;
        }
    }

    public bool Won {
        get {
            return won;
        }

        set {
            won = value;
        }
    }

    public List<ItemCardObject> ItemCardObjects {
        get {
            return itemCardObjects;
        }

        set {
            itemCardObjects = value;
        }
    }

    public CharacterObject Attacker {
        get {
            return attacker;
        }

        set {
            attacker = value;
        }
    }

    public CharacterObject Defensor {
        get {
            return defensor;
        }

        set {
            defensor = value;
        }
    }

    public List<CharacterItemMaterialObject> CharacterItemMaterialObjects {
        get {
            return characterItemMaterialObjects;
        }

        set {
            characterItemMaterialObjects = value;
        }
    }

    public List<CharacterItemEquipmentObject> CharacterItemEquipmentObjects {
        get {
            return characterItemEquipmentObjects;
        }

        set {
            characterItemEquipmentObjects = value;
        }
    }

    public CharacterQuestObject CharacterQuestObject {
        get {
            return characterQuestObject;
        }

        set {
            characterQuestObject = value;
        }
    }

    public bool Error {
        get {
            return error;
        }

        set {
            error = value;
        }
    }

    public string Message {
        get {
            return message;
        }

        set {
            message = value;
        }
    }

    public int ScorePoints {
        get {
            return scorePoints;
        }

        set {
            scorePoints = value;
        }
    }

    public int BonusExp {
        get {
            return bonusExp;
        }

        set {
            bonusExp = value;
        }
    }

    public CharacterBossObject CharacterBossObject {
        get {
            return characterBossObject;
        }

        set {
            characterBossObject = value;
        }
    }
}
