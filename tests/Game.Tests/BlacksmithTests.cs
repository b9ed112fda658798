/*
 * Hires other accounts' blacksmiths through the blacksmith screens, checking the printed scene and
 * the Store records of both characters. Smith makes a blacksmith on a new account and logs back
 * out, so the character made after it is the one that plays. Hire adds the smith as a favourite by
 * name and opens the chosen action on its row. Fixed replaces ProfessionRoutes.Random so the
 * server's crafting and refining rolls come out the same on every run.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>Hiring other players' blacksmiths (jobs 42-45), played through BlacksmithScript and its panels.</summary>
public class BlacksmithTests
{
    /// <summary>
    /// One session for the whole test: the smiths and the hiring character are made in it one after
    /// another.
    /// </summary>
    private readonly GameSession game = new GameSession();

    /// <summary>Every draw of the server's dice gives this value (0 = the first choice, every chance hit).</summary>
    public sealed class Fixed : System.Random
    {
        private readonly double value;
        public Fixed(double value) { this.value = value; }
        /// <summary>
        /// Random's NextDouble and Next on a subclass are built on Sample, so a fixed Sample fixes
        /// every draw: 0 gives the lowest result, 0.99 nearly the highest.
        /// </summary>
        protected override double Sample() { return value; }
    }

    public static CharState Me(string name)
    {
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    /// <summary>A blacksmith of a new account; the login screen is open again after.</summary>
    private CharState Smith()
    {
        CharState smith = Me(game.NewCharacter(1));
        game.Do("click \"Main Camera\" ClickLogoff");
        // The first log-off leaves the profile for the character list, the second returns to the
        // login screen.
        game.Do("click \"Main Camera\" ClickLogoff");
        return smith;
    }

    /// <summary>The row number (for #n) of a blacksmith among the rows shown.</summary>
    private static int Row(string shown, string name)
    {
        // Collects the player names in the order shown; IndexOf gives -1 for a missing name, so
        // the result is 1-based and 0 means not shown.
        return Array.IndexOf(Regex.Matches(shown, "TextNamePlayer \\[Text\\] = \"(\\w+)\"").Select(m => m.Groups[1].Value).ToArray(), name) + 1;
    }

    /// <summary>Adds the blacksmith to the favourites by name and picks the action from its row.</summary>
    private void Hire(CharState smith, string action)
    {
        game.Do("click \"Main Camera\" ClickBlacksmith");
        game.Do("click \"Main Camera\" ClickTabFavorite");
        game.Do("click \"Main Camera\" ClickAdd");
        game.Do("type InputFieldUsername " + smith.Character.Name);
        game.Do("click \"Main Camera\" ClickOkAdd");
        // No #n is given, so this acts on the first favourites row; a new character has only the
        // smith just added.
        game.Do("click PanelItemBlacksmithPrefab(Clone) ClickSelect");
        game.Do("click PanelSelectActionPrefab(Clone) " + action);
    }

    [Fact]
    public void BlacksmithsAreListedAndKeptAsFavouritesByRowOrByName()
    {
        CharState first = Smith(), second = Smith();
        // Set straight in the Store; the list shows it as the craft price.
        first.Profession.CraftCost = 120;
        CharState me = Me(game.NewCharacter());
        game.Do("click \"Main Camera\" ClickBlacksmith");
        string list = game.Show();
        Assert.Contains("TextNamePlayer [Text] = \"" + second.Character.Name + "\"", list);
        Assert.Contains("TextLevelProfession [Text] = \"Level profession: 1\"", list);
        Assert.Contains("TextPriceToCraft [Text] = \"120\"", list);

        // The first smith becomes a favourite from the full list and the second is added by name,
        // so on the favourites tab the second is row 2.
        game.Do("click PanelItemBlacksmithPrefab(Clone)#" + Row(list, first.Character.Name) + " ClickFavorite");
        game.Do("click \"Main Camera\" ClickTabFavorite");
        game.Do("click \"Main Camera\" ClickAdd");
        game.Do("type InputFieldUsername " + second.Character.Name);
        game.Do("click \"Main Camera\" ClickOkAdd");
        string favourites = game.Show();
        Assert.Contains("User " + second.Character.Name + " added", favourites);
        Assert.Equal(2, Row(favourites, second.Character.Name));

        // Row 1, the first smith, is removed from the favourites both on screen and in the Store,
        // yet still appears on the blacksmith tab.
        game.Do("click PanelItemBlacksmithPrefab(Clone)#1 ClickRemoveFavorite");
        Assert.Equal(0, Row(game.Show(), first.Character.Name));
        Assert.Equal(new[] { second.Id }, me.FavoriteBlacksmiths);
        game.Do("click \"Main Camera\" ClickTabBlacksmith");
        Assert.NotEqual(0, Row(game.Show(), first.Character.Name));
    }

    [Fact]
    public void HiredBlacksmithCraftsFromMyMaterialsForItsPrice()
    {
        CharState smith = Smith();
        smith.Profession.CraftCost = 120;
        CharState me = Me(game.NewCharacter());
        Hire(smith, "ClickCraft");
        // Quantity 5 is typed in row 3 and then cleared, so crafting with nothing chosen shows no
        // crafted item.
        game.Do("type InputFieldQuantityToCraft#3 5");
        game.Do("click PanelItemMaterialCraftBlacksmithPrefab(Clone)#3 OnEndEditQuantityToCraft");
        game.Do("type InputFieldQuantityToCraft#3");
        game.Do("click PanelItemMaterialCraftBlacksmithPrefab(Clone)#3 OnEndEditQuantityToCraft");
        game.Do("click PanelCraftPrefab(Clone) ClickCraft");
        Assert.DoesNotContain("PanelStatsItemEquipmentCraftedPrefab", game.Show());

        // From here every roll is 0, the first choice, so the crafted item and its stats are
        // fixed.
        ProfessionRoutes.Random = new Fixed(0);
        game.Do("type InputFieldQuantityToCraft#3 5");
        game.Do("click PanelItemMaterialCraftBlacksmithPrefab(Clone)#3 OnEndEditQuantityToCraft");
        game.Do("click PanelCraftPrefab(Clone) ClickCraft");
        string made = game.Show();
        Assert.Contains("TextNameEquip [Text] = \"" + smith.Character.Name + "'s Leather Cap\"", made);
        Assert.Contains("TextHpValue [Text] = \"12\"", made);
        // 380 is 500 less the smith's price of 120, which the smith receives: 500 plus 120 is 620.
        Assert.Contains("TextGold [Text] = \"380\"", made);
        Assert.Equal(620, smith.Character.Gold);
        // The 5 typed used up all of that material, so its entry is gone; energy drops from 50 to
        // 43 and the smith gains 12 exp.
        Assert.Null(me.Materials.Find(m => m.ItemMaterialObject.ItemObject.Id == 8));
        Assert.Equal(43, me.Character.EnergyMin, 0);
        Assert.Equal(12, smith.Profession.ExpMin);

        game.Do("click PanelStatsItemEquipmentCraftedPrefab(Clone) ClickReturn");
        game.Do("type InputFieldQuantityToCraft#1 1");
        game.Do("click PanelItemMaterialCraftBlacksmithPrefab(Clone)#1 OnEndEditQuantityToCraft");
        game.Do("wait 5");   // one message at a time: "User ... added" goes first
        // Crafting offline fails with the connection message, as does reopening the craft screen
        // offline; back online the purse still reads 380, so the failed requests charged nothing.
        Assert.Contains("Fail to connect server", game.DoOffline("click PanelCraftPrefab(Clone) ClickCraft"));
        game.Do("wait 5");
        game.Do("click PanelCraftPrefab(Clone) ClickReturn");
        Assert.Contains("Fail to connect server", game.DoOffline("click PanelSelectActionPrefab(Clone) ClickCraft"));
        game.Do("click PanelCraftPrefab(Clone) ClickReturn");
        game.Do("click PanelSelectActionPrefab(Clone) ClickCraft");
        Assert.Contains("TextGold [Text] = \"380\"", game.Show());
    }

    [Fact]
    public void HiredBlacksmithRefinesForItsPriceOrShowsTheFailure()
    {
        CharState smith = Smith();
        CharState me = Me(game.NewCharacter());
        Hire(smith, "ClickRefine");
        game.Do("click PanelItemEquipmentRefineBlacksmithPrefab(Clone)#1 Click");
        // At level 0 the refine chance is 100%, so the first try succeeds and costs 50: 500
        // becomes 450.
        Assert.Contains("TextPercentChance [Text] = \"100%\"", game.Show());
        game.Do("click PanelRefinePrefab(Clone) ClickRefineItem");
        string refined = game.Show();
        Assert.Contains("TextHpValue [Text] = \"10 ( + 1 )\"", refined);
        Assert.Contains("TextDescItem [Text] = \"Leather Cap  (+1)\"", refined);
        Assert.Contains("TextGold [Text] = \"450\"", refined);

        // With every draw at 0.99, the 50% chance at level 1 fails.
        ProfessionRoutes.Random = new Fixed(0.99);
        game.Do("click PanelItemEquipmentRefineBlacksmithPrefab(Clone)#1 Click");
        Assert.Contains("TextPercentChance [Text] = \"50%\"", game.Show());
        // Called directly rather than through Do, and frames then run for only 1 s, so the failure
        // banner is still up when the scene is printed.
        GameObject.FindWithTag("TagPanelRefinePrefab").GetComponent<PanelRefinePrefabScript>().ClickRefineItem();
        EngineHost.RunUntilIdle(1f);   // the banner shows for 1.5 s
        string failed = game.Show();
        Assert.Contains("PanelFailedRefine", failed);
        // The failed try is charged too, 450 becomes 400; the item stays at level 1 while the
        // smith's exp still rises to 25.
        Assert.Contains("TextGold [Text] = \"400\"", failed);
        Assert.Equal(1, me.Equipment[0].CharacterItemEquipmentRefineObject.Level);
        Assert.Equal(25, smith.Profession.ExpMin);
    }

    [Fact]
    public void HiringWithoutTheGoldIsRefusedAndSpendsNothing()
    {
        CharState smith = Smith();
        CharState me = Me(game.NewCharacter());
        // One gold below the 50 a refine costs in the test above.
        me.Character.Gold = 49;
        Hire(smith, "ClickRefine");
        game.Do("wait 5");   // one message at a time: "User ... added" goes first
        game.Do("click PanelItemEquipmentRefineBlacksmithPrefab(Clone)#1 Click");
        game.Do("click PanelRefinePrefab(Clone) ClickRefineItem");
        Assert.Contains("You do not have enough gold", game.Show());
        // Energy stays at 50 and the item stays at level 0.
        Assert.Equal(50, me.Character.EnergyMin, 0);
        Assert.Equal(0, me.Equipment[0].CharacterItemEquipmentRefineObject.Level);
    }
}
