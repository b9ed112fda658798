/*
 * Describes one piece of equipment a character holds: its ItemEquipmentObject, rarity, level, id,
 * name, eleven float stats, a gold value, an equipped flag and an optional refine record. The
 * properties store whatever they get without checks, and ToString builds the display name from the
 * stored name plus the refine level. Unlike CharacterItemEquipmentAuctionObject, this ToString
 * works on a local copy and never writes to the name field, so calling it leaves Name unchanged.
 */
using UnityEngine;

public class CharacterItemEquipmentObject
{	
    [SerializeField]
    ItemEquipmentObject itemEquipmentObject;
    [SerializeField]
    EquipmentRarityObject equipmentRarityObject;
    /// <summary>
    /// This level is independent of the refine record's Level; only the refine Level changes what
    /// ToString returns.
    /// </summary>
    [SerializeField]
    int level;
    [SerializeField]
    int id;
    [SerializeField]
    string name;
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
    [SerializeField]
    float evadeChance;
    [SerializeField]
    float criticalChance;
    [SerializeField]
    float criticalMultiplier;
    [SerializeField]
    float blockChance;
    [SerializeField]
    int gold;
    /// <summary>
    /// Equiped is a plain flag set by callers; this class does not compare it with any other item's
    /// flag.
    /// </summary>
    [SerializeField]
    bool equiped;
    /// <summary>
    /// May be null; ToString then returns the name with no suffix.
    /// </summary>
    [SerializeField]
    CharacterItemEquipmentRefineObject characterItemEquipmentRefineObject;

    public ItemEquipmentObject ItemEquipmentObject {
        get {
            return itemEquipmentObject;
        }

        set {
            itemEquipmentObject = value;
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

    public float EvadeChance {
        get {
            return evadeChance;
        }

        set {
            evadeChance = value;
        }
    }

    public float CriticalChance {
        get {
            return criticalChance;
        }

        set {
            criticalChance = value;
        }
    }

    public float CriticalMultiplier {
        get {
            return criticalMultiplier;
        }

        set {
            criticalMultiplier = value;
        }
    }

    public int Gold {
        get {
            return gold;
        }

        set {
            gold = value;
        }
    }

    public bool Equiped {
        get {
            return equiped;
        }

        set {
            equiped = value;
        }
    }

    public EquipmentRarityObject EquipmentRarityObject {
        get {
            return equipmentRarityObject;
        }

        set {
            equipmentRarityObject = value;
        }
    }

    public float BlockChance {
        get {
            return blockChance;
        }

        set {
            blockChance = value;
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

    public int Id {
        get {
            return id;
        }

        set {
            id = value;
        }
    }

    public int Level {
        get {
            return level;
        }

        set {
            level = value;
        }
    }

    public CharacterItemEquipmentRefineObject CharacterItemEquipmentRefineObject {
        get {
            return characterItemEquipmentRefineObject;
        }

        set {
            characterItemEquipmentRefineObject = value;
        }
    }

    public string Name {
        get {
            return name;
        }

        set {
            name = value;
        }
    }

    /// <summary>
    /// The local name shadows the field, so the field is only read. Example: name "Axe" with refine
    /// Level 2 gives "Axe  (+2)", with two spaces before the bracket, while Level 0, a negative
    /// Level or a null refine record gives "Axe". If the stored name is null and Level is 2, string
    /// concatenation treats null as empty and the result is "  (+2)"; with no suffix, null is
    /// returned.
    /// </summary>
    public override string ToString()
    {
        string name = this.name;
        if (this.CharacterItemEquipmentRefineObject != null && this.CharacterItemEquipmentRefineObject.Level > 0) {
            name = name + "  (+" + this.CharacterItemEquipmentRefineObject.Level + ")";
        }
        return name;
    }
}
