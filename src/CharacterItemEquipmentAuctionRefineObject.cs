/*
 * Holds the refine data for an auctioned equipment item: an int Level and seven float stat values,
 * without the refineChance field that CharacterItemEquipmentRefineObject carries.
 */
using UnityEngine;

public class CharacterItemEquipmentAuctionRefineObject {
    
    /// <summary>
    /// CharacterItemEquipmentAuctionObject.ToString reads this Level and appends "  (+Level)" only
    /// when it is above zero, so a level of 0 or below shows the plain name.
    /// </summary>
    [SerializeField]
    int level;
    /// <summary>
    /// The stat values are only stored; nothing in this class adds them to the item's own stats.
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
}
