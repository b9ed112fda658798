/*
 * Holds the refine data for a character's equipment item: an int Level, seven float stat values
 * and a float RefineChance, each behind an unchecked get/set property.
 */
using UnityEngine;

public class CharacterItemEquipmentRefineObject {

    /// <summary>
    /// CharacterItemEquipmentObject.ToString appends "  (+Level)" to the item name only when this
    /// Level is above zero.
    /// </summary>
    [SerializeField]
    int level;
    /// <summary>
    /// The stats are only stored here; nothing in this class adds them to the owning item's stats.
    /// </summary>
    [SerializeField]
    float strength;
    [SerializeField]
    float agility;	
    [SerializeField]
    float intelligence;
    [SerializeField]
    float hp;
    [SerializeField]
    float dmg;
    [SerializeField]
    float armor;
    [SerializeField]
    float magicArmor;
    /// <summary>
    /// RefineChance is stored as given; this class neither clamps it to a range nor uses it to
    /// change Level.
    /// </summary>
    [SerializeField]
    float refineChance;

    public int Level {
        get {
            return level;
        }

        set {
            level = value;
        }
    }

    public float Strength {
        get {
            return strength;
        }

        set {
            strength = value;
        }
    }

    public float Agility {
        get {
            return agility;
        }

        set {
            agility = value;
        }
    }

    public float Intelligence {
        get {
            return intelligence;
        }

        set {
            intelligence = value;
        }
    }

    public float Hp {
        get {
            return hp;
        }

        set {
            hp = value;
        }
    }

    public float Dmg {
        get {
            return dmg;
        }

        set {
            dmg = value;
        }
    }

    public float Armor {
        get {
            return armor;
        }

        set {
            armor = value;
        }
    }

    public float MagicArmor {
        get {
            return magicArmor;
        }

        set {
            magicArmor = value;
        }
    }

    public float RefineChance {
        get {
            return refineChance;
        }

        set {
            refineChance = value;
        }
    }
}
