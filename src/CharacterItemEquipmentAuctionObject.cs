/*
 * Describes an equipment item offered at auction: the owning user and character ids, the item's
 * id, name, ItemEquipmentObject, rarity and level, eleven float stats, a gold value, separate gold
 * and crystal auction prices, and an optional refine record. The properties store values
 * unchecked; only ToString does work, building a display name from the item's base name and the
 * refine level. Unlike CharacterItemEquipmentObject, this ToString writes its result back into the
 * name field, so Name returns the suffixed name after the first call whenever a refine level above
 * zero is present.
 */
using UnityEngine;

public class CharacterItemEquipmentAuctionObject
{	
    [SerializeField]
    int userId;
    [SerializeField]
    int characterId;

    [SerializeField]
    int id;
    [SerializeField]
    string name;
    [SerializeField]
    ItemEquipmentObject itemEquipmentObject;
    [SerializeField]
    EquipmentRarityObject equipmentRarityObject;
    /// <summary>
    /// This level is separate from the refine record's Level, and only the refine Level affects
    /// ToString.
    /// </summary>
    [SerializeField]
    int level;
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
    [SerializeField]
    int goldAuction;
    [SerializeField]
    int crystalAuction;
    /// <summary>
    /// May be null; ToString treats a null refine record like a refine level of zero and leaves the
    /// name alone.
    /// </summary>
    [SerializeField]
    CharacterItemEquipmentAuctionRefineObject characterItemEquipmentAuctionRefineObject;

    public int Id {
        get {
            return id;
        }

        set {
            id = value;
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

    public EquipmentRarityObject EquipmentRarityObject {
        get {
            return equipmentRarityObject;
        }

        set {
            equipmentRarityObject = value;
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

    public float BlockChance {
        get {
            return blockChance;
        }

        set {
            blockChance = value;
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

    public int GoldAuction {
        get {
            return goldAuction;
        }

        set {
            goldAuction = value;
        }
    }

    public int CrystalAuction {
        get {
            return crystalAuction;
        }

        set {
            crystalAuction = value;
        }
    }

    public int UserId {
        get {
            return userId;
        }

        set {
            userId = value;
        }
    }

    public int CharacterId {
        get {
            return characterId;
        }

        set {
            characterId = value;
        }
    }

    public CharacterItemEquipmentAuctionRefineObject CharacterItemEquipmentAuctionRefineObject {
        get {
            return characterItemEquipmentAuctionRefineObject;
        }

        set {
            characterItemEquipmentAuctionRefineObject = value;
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
    /// Builds the name from ItemEquipmentObject.ItemObject.Name, not from the stored name, so
    /// ItemEquipmentObject and its ItemObject must be set whenever the refine level is above zero,
    /// or the member access throws NullReferenceException. Example: base name "Sword" with refine
    /// Level 3 gives "Sword  (+3)", with two spaces before the bracket, and also overwrites the
    /// name field. Rebuilding from the base name on each call keeps repeated calls from stacking
    /// suffixes. With no refine record, or a Level of 0 or below, the stored name is returned as
    /// is.
    /// </summary>
    public override string ToString()
    {
        if (this.CharacterItemEquipmentAuctionRefineObject != null && this.CharacterItemEquipmentAuctionRefineObject.Level > 0) {
            name = this.itemEquipmentObject.ItemObject.Name + "  (+" + this.CharacterItemEquipmentAuctionRefineObject.Level + ")";
        }
        return name;
    }
}
