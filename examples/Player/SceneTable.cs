using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the game's scene files would hold: for each scene its objects, tags and the templates
/// the scene wiring cannot name by itself. Each scene has an object `Canvas` tagged TagCanvas
/// with a child `PanelMain`, the objects below whose place or first active state the code relies
/// on, and last `Main Camera` tagged MainCamera with the scene's main script, whose other fields
/// the engine wires (scene object of that name, else a new child; *Prefab fields get templates).
/// </summary>
public static class SceneTable
{
    /// <summary>Scene name → main script, in SceneUtil's spelling; the splash scene comes first.</summary>
    public static readonly IReadOnlyList<KeyValuePair<string, Type>> Scenes = new[]
    {
        Pair("SplashScene", typeof(SplashScript)),
        Pair("LoginScene", typeof(LoginScript)),
        Pair("RegisterScene", typeof(RegisterScript)),
        Pair("CharacterSelectionScene", typeof(CharacterSelectionScript)),
        Pair("CreateCharacterScene", typeof(CreateCharacterScript)),
        Pair("CharacterProfileScene", typeof(CharacterProfileScript)),
        Pair("InventoryScene", typeof(InventoryScript)),
        Pair("QuestScene", typeof(QuestScript)),
        Pair("BattleScene", typeof(BattleScript)),
        Pair("BossScene", typeof(BossScript)),
        Pair("PvpScene", typeof(PvpScript)),
        Pair("MerchantScene", typeof(MerchantScript)),
        Pair("AuctionScene", typeof(AuctionScript)),
        Pair("CrystalShopScene", typeof(CrystalShopScript)),
        Pair("SkillScene", typeof(SkillScript)),
        Pair("ExploreScene", typeof(ExploreScript)),
        Pair("CraftScene", typeof(CraftScript)),
        Pair("RefineScene", typeof(RefineScript)),
        Pair("MineScene", typeof(MineScript)),
        Pair("AchievementScene", typeof(AchievementsScript)),
        Pair("TavernaScene", typeof(TabernaScript)),
        Pair("BlacksmithScene", typeof(BlacksmithScript)),
        Pair("MessageScene", typeof(MessageScript)),
        Pair("HistoryScene", typeof(HistoryScript)),
    };

    /// <summary>Registers every scene, the template tags and the template fields.</summary>
    public static void Register(string assetsDir)
    {
        EngineHost.ScriptAssembly = typeof(AppManager).Assembly;

        // Templates found by tag (AppManager.ShowMessage, the auction, craft and refine panels).
        EngineHost.TemplateTags["panelMessagePrefab"] = "ErrorMessage";
        EngineHost.TemplateTags["panelItemsOnSalePrefab"] = "TagPanelItemsOnSalePrefab";
        EngineHost.TemplateTags["panelCraftPrefab"] = "TagPanelCraftPrefab";
        EngineHost.TemplateTags["panelRefinePrefab"] = "TagPanelRefinePrefab";
        EngineHost.TemplateTags["panelShowListToBuy"] = "TagPanelShowListToBuy";

        // Fields that are instantiated but whose name does not end in Prefab.
        EngineHost.TemplateFields["panelShowListToBuy"] = typeof(PanelShowListToBuyScript);
        EngineHost.TemplateFields["panelShowRankingList"] = typeof(PanelShowRankingListScript);
        // Prefab fields whose script is not named after the field.
        EngineHost.TemplateFields["textDamageAnimPrefab"] = typeof(TextDamageScript);
        EngineHost.TemplateFields["panelMessageSkillUpPrefab"] = typeof(PanelSkillUpMessagePrefabScript);
        // Prefab contents: a card row's equipped marker starts hidden (its Start shows it for the equipped card).
        EngineHost.TemplateSetup[typeof(PanelInventoryCardItemPrefabScript)] = c => ((PanelInventoryCardItemPrefabScript)c).imageIsEquipped.gameObject.SetActive(false);
        // The hired blacksmith's craft panel starts at power "0" (ClickCraft parses it); its refine panel's chosen-item
        // and failure panels start hidden, as in the refine scene.
        EngineHost.TemplateSetup[typeof(PanelCraftPrefabScript)] = c => ((PanelCraftPrefabScript)c).textCraftPower.text = "0";
        EngineHost.TemplateSetup[typeof(PanelRefinePrefabScript)] = c =>
        {
            ((PanelRefinePrefabScript)c).panelSelectItemRefine.SetActive(false);
            ((PanelRefinePrefabScript)c).panelFailedRefine.SetActive(false);
        };
        // Confirmations and the quantity field start hidden: the code opens them.
        EngineHost.TemplateSetup[typeof(PanelWriteMessagePrefabScript)] = c => ((PanelWriteMessagePrefabScript)c).panelConfirm.SetActive(false);
        EngineHost.TemplateSetup[typeof(PanelSelectCharacterOptionsPrefabScript)] = c => ((PanelSelectCharacterOptionsPrefabScript)c).panelConfirmDelete.SetActive(false);
        EngineHost.TemplateSetup[typeof(PanelSellInfoValueItemPrefabScript)] = c => ((PanelSellInfoValueItemPrefabScript)c).panelQuantity.SetActive(false);
        // An on-sale row's toggle calls the row's change handler.
        EngineHost.TemplateSetup[typeof(PanelItemEquipmentOnSalePrefabScript)] = c => ((PanelItemEquipmentOnSalePrefabScript)c).toggleToCancel.onValueChanged.AddListener(on => ((PanelItemEquipmentOnSalePrefabScript)c).CheckCancelSale());
        EngineHost.TemplateSetup[typeof(PanelItemCardOnSalePrefabScript)] = c => ((PanelItemCardOnSalePrefabScript)c).toggleToCancel.onValueChanged.AddListener(on => ((PanelItemCardOnSalePrefabScript)c).CheckCancelSale());
        EngineHost.TemplateSetup[typeof(PanelItemMaterialOnSalePrefabScript)] = c => ((PanelItemMaterialOnSalePrefabScript)c).toggleToCancel.onValueChanged.AddListener(on => ((PanelItemMaterialOnSalePrefabScript)c).CheckCancelSale());
        // The same field name holds another script in these classes than in BattleScript; these keys
        // take effect where the engine reads "Class.field" keys before plain field names.
        EngineHost.TemplateFields["ExploreScript.panelCardItemPrefab"] = typeof(PanelInventoryCardItemPrefabScript);
        EngineHost.TemplateFields["PanelShowDetailsCharacterScript.panelCardItemPrefab"] = typeof(PanelInventoryCardItemPrefabScript);
        EngineHost.TemplateFields["PanelShowDetailsCharacterScript.panelEquipmentItemPrefab"] = typeof(PanelInventoryItemScript);

        foreach (var scene in Scenes)
        {
            string name = scene.Key;
            Type main = scene.Value;
            EngineHost.RegisterScene(name, () => Build(name, main, assetsDir));
        }
    }

    private static void Build(string scene, Type main, string assetsDir)
    {
        var canvas = Obj("Canvas", null);
        canvas.tag = "TagCanvas";
        var panelMain = Obj("PanelMain", canvas);

        switch (scene)
        {
            case "SplashScene":
                var appManager = new GameObject("AppManager").AddComponent<AppManager>();
                LoadDatabases(appManager, assetsDir);
                break;
            case "LoginScene":
                var notice = Obj("PanelNotice", panelMain, false);   // VerifyNotice opens it once
                Obj("TextNotice", notice, true, typeof(Text));
                Obj("ScrollbarVertical", notice, true, typeof(Scrollbar));
                Obj("PanelSelectServer", panelMain);                 // Start sets it
                Obj("ErrorText", panelMain, false, typeof(Text));    // shown 2 s per error
                break;
            case "CharacterSelectionScene":
                Obj("PanelCharacterChooserContent", panelMain);
                Obj("HaveMaxCharacter", panelMain, false, typeof(Text)).GetComponent<Text>().text = "You have reached the maximum of 4 characters";
                Obj("PanelConfirmExit", panelMain, false);           // never opened by the code
                break;
            case "CreateCharacterScene":
                // Each chooser opens on its Click and its row hides it again through Find (active only).
                foreach (var kind in new[] { "Race", "Class", "Profession" })
                {
                    Obj("Panel" + kind, panelMain, true, typeof(Text));
                    Obj("Panel" + kind + "ChooserContent", Obj("Panel" + kind + "Chooser", panelMain, false));
                }
                var nameGender = Obj("PanelNameGender", panelMain, false);  // ClickNext opens it
                Obj("ToggleMale", nameGender, true, typeof(Toggle)).GetComponent<Toggle>().isOn = true;
                Obj("ToggleFemale", nameGender, true, typeof(Toggle));
                Obj("InputFieldName", nameGender, true, typeof(InputField));
                Obj("InputFieldDescriptionCharacter", nameGender, true, typeof(InputField));
                break;
            case "CharacterProfileScene":
                Obj("PanelMenu", panelMain);
                var stat = Obj("PanelStat", panelMain, false);       // ClickStats opens it
                foreach (FieldInfo f in typeof(CharacterProfileScript).GetFields())
                    if (f.Name.StartsWith("_text"))
                        Obj(f.Name, stat, true, typeof(Text));
                break;
            case "InventoryScene":
                // LoadMenuScene asks which tab is active; the equipped tab is the first.
                Tab(panelMain, "PanelShowEquippeds", true, "PanelContentEquippeds");
                Tab(panelMain, "PanelShowInventory", false, "PanelContentInventory");
                Tab(panelMain, "PanelShowMaterials", false, "PanelContentMaterials");
                Tab(panelMain, "PanelShowCards", false, "PanelContentCards");
                break;
            case "BattleScene":
                var result = Obj("PanelShowItensConquered", panelMain, false);  // ClickSkip opens it
                Obj("PanelResultBattle", result, true, typeof(Image));
                Obj("ContentGainsItems", result);
                break;
            case "PvpScene":
                Tab(panelMain, "PanelOptionsDuel", true, "ContentDuel");
                var search = Tab(panelMain, "PanelSearchPlayer", false, "PanelSearchResult");
                Obj("InputFieldNameSearch", search, true, typeof(InputField));
                break;
            case "MerchantScene":
                // Refresh asks which tab is active; the buy tab is the first.
                Tab(panelMain, "PanelBuyItems", true, "ContentItemsStock");
                Tab(panelMain, "PanelSellItems", false, "ContentItemsInventory");
                break;
            case "AuctionScene":
                Obj("PanelBuy", panelMain);
                Tab(panelMain, "PanelSell", false, "ContentListItemsToSell");
                break;
            case "SkillScene":
                var active = Tab(panelMain, "PanelActiveSkills", true, "PanelStrength");
                Obj("PanelAgility", active);
                Obj("PanelIntelligence", active);
                Tab(panelMain, "PanelPassiveSkills", false, "ContentPassiveSkills");
                var used = Obj("PanelUsedSkills", panelMain, false);
                foreach (var child in new[] { "PanelStrengthToUse", "PanelAgilityToUse", "PanelIntelligenceToUse", "PanelSkilOne", "PanelSkillTwo", "PanelSkillThree" })
                    Obj(child, used);
                break;
            case "CraftScene":
                // Found by name by each material row; ClickCraft parses its power text.
                var power = Obj("PanelCraftPower", panelMain, true, typeof(PanelCraftPowerScript));
                Obj("TextCraftPower", power, true, typeof(Text)).GetComponent<Text>().text = "0";
                Obj("InputFieldPrice", Obj("PanelSetPriceToCraft", panelMain, false), true, typeof(InputField));
                break;
            case "RefineScene":
                var selected = Obj("PanelSelectItemRefine", panelMain, false);  // opens on a chosen item
                Obj("PanelRarityItem", selected);
                Obj("ImageTypeItem", selected, true, typeof(Image));
                Obj("TextNameItem", selected, true, typeof(Text));
                Obj("TextPercentChance", selected, true, typeof(Text));
                Obj("PanelFailedRefine", panelMain, false);
                Obj("InputFieldPrice", Obj("PanelSetPriceToRefine", panelMain, false), true, typeof(InputField));
                break;
            case "TavernaScene":
                Obj("TextConfirmation", Obj("PanelConfirmAction", panelMain, false), true, typeof(Text));
                break;
            case "BlacksmithScene":
                Tab(panelMain, "PanelBlacksmith", true, "ContentBlacksmithList");
                Tab(panelMain, "PanelFavorite", false, "ContentFavoriteList");
                Obj("InputFieldUsername", Obj("PanelAddBlacksmith", panelMain, false), true, typeof(InputField));
                break;
        }

        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var script = camera.AddComponent(main);
        if (script is BattleScript battle)
        {
            battle.sprite = new[] { new Sprite { name = "Victory" }, new Sprite { name = "Defeat" } };
        }
    }

    private static GameObject Tab(GameObject parent, string name, bool active, string content)
    {
        var tab = Obj(name, parent, active);
        Obj(content, tab);
        return tab;
    }

    private static GameObject Obj(string name, GameObject parent, bool active = true, params Type[] components)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (var type in components)
        {
            go.AddComponent(type);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    /// <summary>
    /// Fills each ScriptableObject field of AppManager from assets/&lt;fieldName&gt;.json, reading
    /// public and [SerializeField] fields by name, never properties.
    /// </summary>
    private static void LoadDatabases(AppManager appManager, string assetsDir)
    {
        var settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldContractResolver(),   // the engine's: fields only, as Unity
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };
        foreach (FieldInfo field in typeof(AppManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!typeof(ScriptableObject).IsAssignableFrom(field.FieldType))
            {
                continue;
            }
            object database = ScriptableObject.CreateInstance(field.FieldType);
            JsonConvert.PopulateObject(File.ReadAllText(Path.Combine(assetsDir, field.Name + ".json")), database, settings);
            field.SetValue(appManager, database);
        }
    }

    private static KeyValuePair<string, Type> Pair(string name, Type main)
    {
        return new KeyValuePair<string, Type>(name, main);
    }
}
