/*
 * Describes a boss: its id and name, int exp and gold values, combat stats as doubles, a
 * recommended level, a rarity, an equipment list, an item card and separate gold and crystal
 * costs. The properties store whatever they receive without checks. The equipment list starts
 * empty, so a new BossObject yields an empty BossItemEquipmentObjects rather than null, while the
 * rarity and item card references stay null until set. CharacterBossObject wraps one of these with
 * attack timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossObject
{
    [SerializeField]
    int id;
    [SerializeField]
    string name;
    [SerializeField]
    int exp;
    [SerializeField]
    int gold;
    [SerializeField]
    double strength;
    [SerializeField]
    double agility;	
    [SerializeField]
    double intelligence;
    /// <summary>
    /// Hp and HpMax are independent; nothing keeps Hp between zero and HpMax, so a caller that sets
    /// Hp below zero or above HpMax gets exactly that value back.
    /// </summary>
    [SerializeField]
    double hp;
    [SerializeField]
    double hpMax;
    /// <summary>
    /// No armor or magicArmor field exists here; armor values appear only on the boss's
    /// BossItemEquipmentObject entries.
    /// </summary>
    [SerializeField]
    double dmg;	
    [SerializeField]
    double evadeChance;
    [SerializeField]
    double criticalChance;
    [SerializeField]
    double criticalMultiplier;
    [SerializeField]
    double blockChance;
    [SerializeField]
    int recommendedLevel;
    [SerializeField]
    EquipmentRarityObject equipmentRarityObject;
    [SerializeField]
    List<BossItemEquipmentObject> bossItemEquipmentObjects = new List<BossItemEquipmentObject>();
    /// <summary>
    /// GoldCost and CrystalCost are two separate int prices, both kept as given and never combined
    /// or compared here.
    /// </summary>
    [SerializeField]
    int goldCost;
    [SerializeField]
    int crystalCost;
    [SerializeField]
    ItemCardObject itemCardObject;

    public int Id {
        get {
            return id;
        }

        set {
            id = value;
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

    public int Exp {
        get {
            return exp;
        }

        set {
            exp = value;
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

    public double Strength {
        get {
            return strength;
        }

        set {
            strength = value;
        }
    }

    public double Agility {
        get {
            return agility;
        }

        set {
            agility = value;
        }
    }

    public double Intelligence {
        get {
            return intelligence;
        }

        set {
            intelligence = value;
        }
    }

    public double Hp {
        get {
            return hp;
        }

        set {
            hp = value;
        }
    }

    public double HpMax {
        get {
            return hpMax;
        }

        set {
            hpMax = value;
        }
    }

    public double Dmg {
        get {
            return dmg;
        }

        set {
            dmg = value;
        }
    }

    public double EvadeChance {
        get {
            return evadeChance;
        }

        set {
            evadeChance = value;
        }
    }

    public double CriticalChance {
        get {
            return criticalChance;
        }

        set {
            criticalChance = value;
        }
    }

    public double CriticalMultiplier {
        get {
            return criticalMultiplier;
        }

        set {
            criticalMultiplier = value;
        }
    }

    public double BlockChance {
        get {
            return blockChance;
        }

        set {
            blockChance = value;
        }
    }

    public int RecommendedLevel {
        get {
            return recommendedLevel;
        }

        set {
            recommendedLevel = value;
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

    public int GoldCost {
        get {
            return goldCost;
        }

        set {
            goldCost = value;
        }
    }

    public int CrystalCost {
        get {
            return crystalCost;
        }

        set {
            crystalCost = value;
        }
    }

    /// <summary>
    /// The getter returns the stored list, so changes made through it alter this boss's equipment
    /// list directly.
    /// </summary>
    public List<BossItemEquipmentObject> BossItemEquipmentObjects {
        get {
            return bossItemEquipmentObjects;
        }

        set {
            bossItemEquipmentObjects = value;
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
