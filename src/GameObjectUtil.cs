/*
 * Static helpers shared by the game's screens. They hold enums and constants for cards, rarities,
 * equipment, materials and tutorial screens, and UI helpers that clear or reparent objects, draw
 * an experience bar and a colored difference label. They also do the refine-chance and craft-power
 * math, look up AppManager's equipment type and rarity databases, and cast JsonSerializer output
 * to the webservice types. The class derives from MonoBehaviour so CleanItemsPanel can call the
 * inherited static Destroy. No method reads or writes fields, so calls need no particular order.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameObjectUtil : MonoBehaviour
{
    /// <summary>
    /// ALL is an alias of UNDEFINED, so both are 0 and compare equal, and a switch cannot list both
    /// as cases.
    /// </summary>
    public enum ID_TYPE_CARD { UNDEFINED, COMMON, BOOS, ALL = UNDEFINED};
    public enum FROM_SCREEN { EQUIPPED, INVENTORY, PVP, CARD, QUEST, REFINE, CRAFT, EXPLORER, BOSS };
    public enum ID_RARITY { UNDEFINED, COMMON, UNCOMMON, RARE, EPIC, LEGENDARY, MYSTIC};
    public enum ID_TYPE_EQUIPMENT { UNDEFINED,  HEAD, CHEST, LEG, FOOT, GLOVES, PRIMARY_WEAPON, SECONDARY_WEAPON, NECKLACE, RING, ALL = UNDEFINED};
    /// <summary>
    /// Values are set explicitly and are not in declaration order, so map stored ids by value, not
    /// by position.
    /// </summary>
    public enum ID_MATERIAL { UNDEFINED, WOOD = 5, BRONZE = 6, IRON = 8, SILVER = 7, SAPPHIRE = 9}
    public enum TYPE_ACHIEVEMENT { UNDEFINED, QUESTS = 1, ENEMIES = 2}
    public enum TUTORIAL_SCREEN { UNDEFINED, CRYSTAL_SHOP, QUEST, INVENTORY, PVP, TAVERN, BOSS, SKILL, MERCHANT, AUCTION, BLACKSMITH, EXPLORE, CRAFT, REFINE, MINE, ACHIEVEMENT, PROFILE, SELECTION_CHARACTER, CREATE_CHARACTER, REGISTER}
    /// <summary>
    /// Starting refine chance in percent, and also the divisor that turns profession level into a
    /// bonus.
    /// </summary>
    const int BLACKSMITH_REFINE_MAX_CHANCE = 100;
    /// <summary>
    /// Equals the nine entries of ID_TYPE_EQUIPMENT after UNDEFINED.
    /// </summary>
    public const int TYPE_EQUIP_COUNT = 9;
    public const int COST_ENERGY_QUEST = 3;

    /// <summary>
    /// Destroy is deferred to the end of the frame, so the children still count in childCount right
    /// after this returns; callers that refill and count in the same frame must also detach them.
    /// </summary>
    public static void CleanItemsPanel(GameObject panel)
    {
        int qtdChildren = panel.transform.childCount;
        for (int i = 0; i < qtdChildren; ++i)
        {
            Destroy(panel.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Halves the base chance once per refine level, then adds profession level divided by 100 in
    /// integer division. Example: refine level 3 gives 100, 50, 25, 12.5, and profession level 250
    /// adds 2, for 14.5. Level 99 adds nothing, and a refine level of 0 or below keeps 100.
    /// </summary>
    public static double getRefineChance(int characterProfessionLevel, int refineLevel)
    {
        double chance = BLACKSMITH_REFINE_MAX_CHANCE,
                percentage = 0;

        for (int i = 0; i < refineLevel; i++)
        {
            chance /= 2;
        }

        percentage = characterProfessionLevel / BLACKSMITH_REFINE_MAX_CHANCE;

        chance += percentage;
        return chance;
    }

    public static EquipmentTypeScriptableObjectResource GetTypeEquipmentItem(int equipmentTypeId)
    {
        return AppManager.instance.equipmentTypeObjectDatabase.Get(equipmentTypeId);
    }

    public static EquipmentRarityScriptableObjectResource GetRarityEquipmentItem(int rarityId)
    {
        return AppManager.instance.equipmentRarityObjectDatabase.Get(rarityId);
    }

    public static void UpdateExperienceBar(string expMin, string expMax, Image imageExpActual, Text textExp)
    {
        // The x scale becomes the ratio of the parsed strings, so "50" and "200" give 0.25; y and
        // z are kept. Non-numeric text makes float.Parse throw.
        imageExpActual.transform.localScale = new Vector3(float.Parse(expMin) / float.Parse(expMax), imageExpActual.transform.localScale.y, imageExpActual.transform.localScale.z);
        textExp.text = expMin + " / " + expMax;
    }

    /// <summary>
    /// Appends rather than replaces, so the base text must be set first. Example: 10 against 12
    /// adds " ( - 2 )" in red, while equal values add " ( = 0 )" and leave the color unchanged.
    /// </summary>
    public static void SetDifferenceText(Text text, float value, float valueSubtracted)
    {
        float calc = value - valueSubtracted;
        string calcText = string.Empty;
        if (calc < 0)
        {
            calcText = " ( - " + Mathf.Abs(calc) + " )";
            text.color = Color.red;
        }
        else if (calc > 0)
        {
            calcText = " ( + " + Mathf.Abs(calc) + " )";
            text.color = Color.green;
        }
        else
        {
            calcText = " ( = " + Mathf.Abs(calc) + " )";
        }
        text.text += calcText;
    }

    /// <summary>
    /// Skips any slot whose ItemMaterialObject is null, but the five slot objects themselves must
    /// not be null. Example: wood power 2 × 10 plus iron power 5 × 4 gives 40.
    /// </summary>
    internal static int GetComputeCraft(CharacterItemMaterialObject materialWood, CharacterItemMaterialObject materialBronze, CharacterItemMaterialObject materialIron, CharacterItemMaterialObject materialSilver, CharacterItemMaterialObject materialSapphire)
    {
        int craftValue = 0;
        if (materialWood.ItemMaterialObject != null)
        {
            craftValue += materialWood.ItemMaterialObject.CraftPower * materialWood.Quantity;
        }
        if (materialBronze.ItemMaterialObject != null)
        {
            craftValue += materialBronze.ItemMaterialObject.CraftPower * materialBronze.Quantity;
        }
        if (materialIron.ItemMaterialObject != null)
        {
            craftValue += materialIron.ItemMaterialObject.CraftPower * materialIron.Quantity;
        }
        if (materialSilver.ItemMaterialObject != null)
        {
            craftValue += materialSilver.ItemMaterialObject.CraftPower * materialSilver.Quantity;
        }
        if (materialSapphire.ItemMaterialObject != null)
        {
            craftValue += materialSapphire.ItemMaterialObject.CraftPower * materialSapphire.Quantity;
        }
        return craftValue;
    }

    public static float GetCalculationCraft(int value)
    {
        // Scales an integer down by 10000, so 2500 becomes 0.25.
        return value / 10000F;
    }

    public static void SetParent(GameObject child, GameObject parent)
    {
        // Passing false keeps the child's local position, rotation and scale, so a prefab keeps
        // its layout under a UI parent; the child must have a RectTransform.
        child.GetComponent<RectTransform>().SetParent(parent.transform, false);
    }

    public static RESULTWebserviceObject GetRESULTWebserviceObjectDeserialize(string json)
    {
        return (RESULTWebserviceObject)JsonSerializer.Deserialize(typeof(RESULTWebserviceObject), json);
    }

    public static POSTWebserviceObject GetPOSTWebserviceObjectDeserialize(string json)
    {
        return (POSTWebserviceObject)JsonSerializer.Deserialize(typeof(POSTWebserviceObject), json);
    }
}
