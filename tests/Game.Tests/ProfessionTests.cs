/*
 * Tests each profession's screens through GameSession, making a character of the given profession
 * and replacing ProfessionRoutes.Random with BlacksmithTests.Fixed so rolls give the same outcome
 * every run. Results are checked both in the dump and in the CharState fields for gold, energy,
 * experience, materials and equipment. Offline steps use DoOffline to show the failure text, and
 * the following online steps show the screen still works.
 */
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>A character's own profession (jobs 46-51): CraftScript, RefineScript, ExploreScript, MineScript and their panels.</summary>
public class ProfessionTests
{
    private readonly GameSession game = new GameSession();

    /// <summary>
    /// Random is a static on ProfessionRoutes, so setting it once after creating the character
    /// fixes every later roll in the test. Here 1, 2 and 3 are passed for blacksmith, adventurer
    /// and miner.
    /// </summary>
    private CharState Me(int profession)
    {
        CharState me = BlacksmithTests.Me(game.NewCharacter(profession));
        ProfessionRoutes.Random = new BlacksmithTests.Fixed(0);
        return me;
    }

    [Fact]
    public void BlacksmithCraftsFromOwnMaterialsForFree()
    {
        CharState me = Me(1);
        game.Do("click \"Main Camera\" ClickCraft");
        // A lone minus and a negative quantity are both entered, and neither adds craft power,
        // which stays at 0.
        game.Do("type InputFieldQuantityToCraft#1 -");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#1 OnEndEdit");
        game.Do("type InputFieldQuantityToCraft#1 -3");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#1 OnEndEdit");
        Assert.Contains("TextCraftPower [Text] = \"0\"", game.Show());
        // Nine of the first material and five of the third give a craft power of 25.
        game.Do("type InputFieldQuantityToCraft#1 9");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#1 OnEndEdit");
        game.Do("type InputFieldQuantityToCraft#3 5");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#3 OnEndEdit");
        Assert.Contains("TextCraftPower [Text] = \"25\"", game.Show());
        game.Do("click PanelCraftPower ClickCraft");
        string made = game.Show();
        Assert.Contains("TextNameEquip [Text] = \"" + me.Character.Name + "'s Leather Cap\"", made);
        Assert.Contains("TextHpValue [Text] = \"13\"", made);
        Assert.Contains("TextExperience [Text] = \"12\"", made);
        Assert.Contains("TextExp [Text] = \"12 / 100\"", made);
        // Crafting from the blacksmith's own materials leaves gold at 500 and changes energy to
        // 43. Only one kind of material is left in the list.
        Assert.Equal(500, me.Character.Gold);
        Assert.Equal(43, me.Character.EnergyMin, 0);
        Assert.Single(me.Materials);

        // Experience is raised to 90 so the next craft's gain reaches 100, and the level becomes
        // 2. Leaving and reopening the craft screen still shows level 2.
        me.Profession.ExpMin = 90;
        game.Do("click PanelStatsItemEquipmentCraftedPrefab(Clone) ClickReturn");
        game.Do("type InputFieldQuantityToCraft#1 1");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#1 OnEndEdit");
        Assert.Contains("TextCraftPower [Text] = \"2\"", game.Show());
        game.Do("click PanelCraftPower ClickCraft");
        Assert.Contains("TextLevel [Text] = \"2\"", game.Show());
        game.Do("click \"Main Camera\" ClickMenu");
        game.Do("click \"Main Camera\" ClickCraft");
        Assert.Contains("TextLevel [Text] = \"2\"", game.Show());
    }

    [Fact]
    public void BlacksmithSetsCappedCraftPrice()
    {
        CharState me = Me(1);
        game.Do("click \"Main Camera\" ClickCraft");
        game.Do("click \"Main Camera\" ClickSetPrice");
        // A price above the cap is stored and shown as 100000000.
        game.Do("type InputFieldPrice 300000000");
        game.Do("click \"Main Camera\" OnEndEdit");
        game.Do("click \"Main Camera\" ClickOkSetPrice");
        Assert.Contains("TextActualPrice [Text] = \"Actual price: 100000000\"", game.Show());
        Assert.Equal(100000000, me.Profession.CraftCost);

        game.Do("click \"Main Camera\" ClickMenu");
        // Opening the screen, crafting and setting a price each fail offline with the message. The
        // last craft, made online, still opens the crafted item panel.
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickCraft"));
        game.Do("click \"Main Camera\" ClickMenu");
        game.Do("click \"Main Camera\" ClickCraft");
        game.Do("type InputFieldQuantityToCraft#1 1");
        game.Do("click PanelMaterialItemCraftPrefab(Clone)#1 OnEndEdit");
        Assert.Contains("Fail to connect server", game.DoOffline("click PanelCraftPower ClickCraft"));
        game.Do("wait 5");
        game.Do("click \"Main Camera\" ClickSetPrice");
        game.Do("type InputFieldPrice 50");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickOkSetPrice"));
        game.Do("click PanelCraftPower ClickCraft");
        Assert.Contains("PanelStatsItemEquipmentCraftedPrefab(Clone)", game.Show());
    }

    [Fact]
    public void BlacksmithRefinesOwnItemOrShowsTheFailure()
    {
        CharState me = Me(1);
        game.Do("click \"Main Camera\" ClickRefine");
        game.Do("click PanelEquipmentRefineItemPrefab(Clone)#1 ClickSelectItem");
        // With the roll fixed at 0 the chance shows 100% and the refine succeeds: armor gains 1
        // and the item's HP becomes 11.
        Assert.Contains("TextPercentChance [Text] = \"100%\"", game.Show());
        game.Do("click \"Main Camera\" ClickRefine");
        Assert.Contains("TextArmorValue [Text] = \"2 ( + 1 )\"", game.Show());
        Assert.Equal(11, me.Equipment[0].Hp);

        // A roll of 0.99 makes the refine fail. ClickRefine is called on the script directly, and
        // the engine runs for half a second, inside the banner's second, so the failure panel is
        // still in the dump.
        ProfessionRoutes.Random = new BlacksmithTests.Fixed(0.99);
        game.Do("click PanelStatsItemRefinedPrefab(Clone) ClickReturn");
        game.Do("click PanelEquipmentRefineItemPrefab(Clone)#1 ClickSelectItem");
        Camera.main.GetComponent<RefineScript>().ClickRefine();
        EngineHost.RunUntilIdle(0.5f);   // the banner shows for 1 s
        string failed = game.Show();
        Assert.Contains("PanelFailedRefine", failed);
        Assert.Contains("TextExp [Text] = \"25 / 100\"", failed);
        // The failed refine costs no gold, and energy is checked at 30.
        Assert.Equal(500, me.Character.Gold);
        Assert.Equal(30, me.Character.EnergyMin, 0);
    }

    [Fact]
    public void BlacksmithSetsRefinePrice()
    {
        CharState me = Me(1);
        game.Do("click \"Main Camera\" ClickRefine");
        game.Do("click \"Main Camera\" ClickSetPrice");
        game.Do("type InputFieldPrice 75");
        game.Do("click \"Main Camera\" ClickOkSetPrice");
        Assert.Contains("TextActualPrice [Text] = \"Actual price: 75\"", game.Show());
        Assert.Equal(75, me.Profession.RefineCost);

        // Refining, setting the price and opening the refine screen from the menu each fail
        // offline with the message.
        game.Do("click PanelEquipmentRefineItemPrefab(Clone)#1 ClickSelectItem");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickRefine"));
        game.Do("wait 5");
        game.Do("type InputFieldPrice 80");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickOkSetPrice"));
        game.Do("click \"Main Camera\" ClickMenu");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickRefine"));
    }

    [Fact]
    public void AdventurerExploresForExpGoldAndDropsUntilEnergyRunsOut()
    {
        CharState me = Me(2);
        int items = me.Equipment.Count;
        game.Do("click \"Main Camera\" ClickExplore");
        game.Do("click \"Main Camera\" ClickButtonExplore");
        string found = game.Show();
        // With the fixed roll, one exploration gives 15 experience, 20 gold, a Leather Vest and a
        // second Goblin card (item id 21).
        Assert.Contains("PanelExpItemPrefab(Clone) [Text] = \"15\"", found);
        Assert.Contains("PanelGoldItemPrefab(Clone) [Text] = \"20\"", found);
        Assert.Contains("DescriptionItem [Text] = \"Leather Vest\"", found);
        Assert.Contains("DescriptionCard [Text] = \"Goblin Card\"", found);
        Assert.Contains("TextExp [Text] = \"20 / 100\"", found);
        Assert.Equal(520, me.Character.Gold);
        Assert.Equal(15, me.Character.ExpMin, 0);
        Assert.Equal(items + 1, me.Equipment.Count);
        Assert.Equal(2, me.Cards.Find(c => c.ItemCardObject.ItemObject.Id == 21).Quantity);

        // Six energy is too little for another exploration, and gold stays at 520.
        me.Character.EnergyMin = 6;
        game.Do("click \"Main Camera\" ClickButtonExplore");
        Assert.Contains("Insufficient energy!", game.Show());
        Assert.Equal(520, me.Character.Gold);

        game.Do("click \"Main Camera\" ClickMenu");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickExplore"));
        game.Do("wait 5");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickButtonExplore"));
    }

    [Fact]
    public void MinerMinesMaterials()
    {
        CharState me = Me(3);
        game.Do("click \"Main Camera\" ClickMine");
        game.Do("click \"Main Camera\" ClickButtonMine");
        string found = game.Show();
        Assert.Contains("PanelExpItemPrefab(Clone) [Text] = \"15\"", found);
        // Mining adds 4 of material 5, taking it from 5 to 9, and energy is checked at 46.
        Assert.Contains("Quantity [Text] = \"4\"", found);
        Assert.Equal(9, me.Materials.Find(m => m.ItemMaterialObject.ItemObject.Id == 5).Quantity);
        Assert.Equal(46, me.Character.EnergyMin, 0);

        game.Do("click \"Main Camera\" ClickMenu");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickMine"));
        game.Do("wait 5");
        Assert.Contains("Fail to connect server", game.DoOffline("click \"Main Camera\" ClickButtonMine"));
    }
}
