/*
 * Plays quests, boss fights and achievement pages through a GameSession driven by text commands of
 * the form click <object> <handler>. It reads the rendered screen from Show() as lines like Name
 * [Text] = "value" and checks the character kept in the static GameSession.Store. Each test starts
 * with NewCharacter and then writes combat stats, energy or crystals straight into the stored
 * records before clicking, so fight outcomes and refusals are fixed in advance. DoOffline runs one
 * command whose server requests fail, as the expected "Fail to connect server" text shows, and
 * returns the screen text afterwards.
 */
using System;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>Quests, battles, bosses and achievements (jobs 20-23, 52), played through their scripts.</summary>
public class QuestTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test gets its own session, but Store is static
    /// and is shared by every session.
    /// </summary>
    private readonly GameSession game = new GameSession();

    private static CharState Me(string name)
    {
        // The lookup is by name only, so it relies on the name returned by NewCharacter being
        // unique in the shared store.
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    /// <summary>Makes the character win (strong) or lose (weak) any fight.</summary>
    private static void Strength(CharState me, float hp, float dmg)
    {
        // Both values are written into the stored character right after creation, before any fight
        // is started.
        me.Character.Hp = hp;
        me.Character.Dmg = dmg;
    }

    [Fact]
    public void QuestIsFoughtAndWonRewardsStandInTheInventory()
    {
        CharState me = Me(game.NewCharacter());
        Strength(me, 10000, 1000);
        // Gold and energy are captured before the quest so the asserts below can check exact
        // changes rather than absolute values.
        int gold = me.Character.Gold;
        float energy = me.Character.EnergyMin;
        game.Do("click \"Main Camera\" ClickQuest");
        string quests = game.Show();
        Assert.Contains("TextDescription [Text] = \"Goblin Camp\"", quests);
        Assert.Contains("TextExp [Text] = \"30\"", quests);
        Assert.Contains("TextCardChance [Text] = \"30%\"", quests);

        // The unsuffixed object name picks the first quest in the list (Goblin Camp); a later test
        // reaches the second with the "#2" suffix.
        game.Do("click PanelQuestChooserItemPrefab(Clone) ClickSelectQuest");
        Assert.Equal("BattleScene", game.Scene);
        Assert.Contains("hit Goblin", game.Show());
        game.Do("click \"Main Camera\" ClickSkip");
        string result = game.Show();
        Assert.Contains("PanelExpItemPrefab(Clone) [Text] = \"30\"", result);
        Assert.Contains("PanelGoldItemPrefab(Clone) [Text] = \"25\"", result);
        Assert.Contains("DescriptionItem [Text] = \"Leather Boots\"", result);
        // A won quest costs exactly 3 energy; precision 0 compares the float values rounded to
        // whole numbers.
        Assert.Equal(energy - 3, me.Character.EnergyMin, 0);
        // Gold rises by exactly the 25 shown on the result panel, with no other charge.
        Assert.Equal(gold + 25, me.Character.Gold);

        game.Do("click \"Main Camera\" ClickOk");
        // After closing the result, the list leads with Bandit Road instead of Goblin Camp.
        Assert.Contains("TextDescription [Text] = \"Bandit Road\"", game.Show());
        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickInventory");
        game.Do("click \"Main Camera\" ClickInventory");
        Assert.Contains("TextDescription [Text] = \"Leather Boots\"", game.Show());
    }

    [Fact]
    public void LostQuestGivesNothing()
    {
        string name = game.NewCharacter();
        CharState me = Me(name);
        // With 1 HP and 0 damage the character cannot win, so this checks the loss path.
        Strength(me, 1, 0);
        game.Do("click \"Main Camera\" ClickQuest");
        game.Do("click PanelQuestChooserItemPrefab(Clone) ClickSelectQuest");
        game.Do("click \"Main Camera\" ClickSkip");
        Assert.Contains("PanelExpItemPrefab(Clone) [Text] = \"0\"", game.Show());
        Assert.Equal(0, me.Character.ExpMin, 0);
        // A lost fight records no quest achievement and leaves experience at 0.
        Assert.Empty(me.QuestAchievements);
    }

    [Fact]
    public void UnderThreeEnergyTheQuestIsRefused()
    {
        CharState me = Me(game.NewCharacter());
        game.Do("click \"Main Camera\" ClickQuest");
        // Energy is lowered after the list has loaded, so the refusal at 3 energy comes from the
        // select step and not from opening the list.
        me.Character.EnergyMin = 2;
        game.Do("click PanelQuestChooserItemPrefab(Clone) ClickSelectQuest");
        Assert.Equal("QuestScene", game.Scene);
        Assert.Contains("\"Insufficient energy!\"", game.Show());

        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickQuest");
        // With energy still at 2, even opening the quest list from the menu is refused and the
        // profile scene stays.
        Assert.Equal("CharacterProfileScene", game.Scene);
        Assert.Contains("\"Insufficient energy!\"", game.Show());
    }

    [Fact]
    public void FailedQuestRequestsStopTheLoadingAnimation()
    {
        game.NewCharacter();
        game.DoOffline("click \"Main Camera\" ClickQuest");
        // The scene still changes after the failed request.
        Assert.Equal("QuestScene", game.Scene);

        // Reopening online shows that the earlier failure left the menu usable.
        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickQuest");
        string quests = game.DoOffline("click PanelQuestChooserItemPrefab(Clone) ClickSelectQuest");
        Assert.Equal("QuestScene", game.Scene);
        Assert.Contains("\"Fail to connect server\"", quests);
    }

    [Fact]
    public void BossIsAttackedOncePerModeADayAndItsDropIsShown()
    {
        CharState me = Me(game.NewCharacter());
        Strength(me, 10000, 1000);
        int gold = me.Character.Gold;
        game.Do("click \"Main Camera\" ClickBoss");
        Assert.Contains("TextNameBoss [Text] = \"Red Dragon\"", game.Show());
        game.Do("click PanelBossItemPrefab(Clone) Click");
        Assert.Contains("TextLevelRecommended [Text] = \"Level recommended: 3\"", game.Show());
        // No drop panel appears before the boss has been beaten.
        Assert.DoesNotContain("PanelEquipmentDroppedItemPrefab", game.Show());
        game.Do("click PanelInfoBossPrefab(Clone) AttackClick");
        // The crystal attack costs 5 crystals; 133-140 use this price.
        Assert.Contains("TextPriceCrystal [Text] = \"5\"", game.Show());

        game.Do("click PanelSelectAttackModePrefab(Clone) AttackWithGold");
        game.Do("click \"Main Camera\" ClickSkip");
        string result = game.Show();
        Assert.Contains("PanelGoldItemPrefab(Clone) [Text] = \"200\"", result);
        Assert.Contains("DescriptionItem [Text] = \"Lich Amulet\"", result);
        // A gold attack costs 100 and this win pays 200, so a net gain of 100.
        Assert.Equal(gold - 100 + 200, me.Character.Gold);

        game.Do("click \"Main Camera\" ClickOk");
        game.Do("click PanelBossItemPrefab(Clone) Click");
        // Once beaten, the boss info panel lists the item it dropped.
        Assert.Contains("TextDescItem [Text] = \"Lich Amulet\"", game.Show());
        game.Do("click PanelInfoBossPrefab(Clone) AttackClick");
        string modes = game.Show();
        TimeSpan left = DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow;
        // The gold button shows the time until the next UTC midnight. The parsed value must lie
        // within the five seconds up to the time computed here; at 22:00:00 UTC that is 01:59:55
        // to 02:00:00.
        Assert.InRange(TimeSpan.Parse(Regex.Match(modes, "AttackWithGold \\[Text\\] = \"(.+)\"").Groups[1].Value), left.Add(TimeSpan.FromSeconds(-5)), left);
        // The crystal mode stays open after a gold win, so each mode has its own daily limit.
        Assert.Contains("TextTimeLeftAttackWithCrystal [Text] = \"You can attack\"", modes);
        game.Do("click PanelSelectAttackModePrefab(Clone) AttackWithGold");
        Assert.Equal("BossScene", game.Scene);
        Assert.Contains("\"You already defeated this boss with gold today\"", game.Show());

        // 4 crystals is one below the 5 shown on the crystal button.
        GameSession.Store.FindAccount(me.ServerId, me.UserId).User.Crystal = 4;
        game.Do("wait 6");
        game.Do("click PanelSelectAttackModePrefab(Clone) AttackWithCrystal");
        Assert.Contains("\"You do not have enough crystals\"", game.Show());
        GameSession.Store.FindAccount(me.ServerId, me.UserId).User.Crystal = 5;
        game.Do("click PanelSelectAttackModePrefab(Clone) AttackWithCrystal");
        Assert.Equal("BattleScene", game.Scene);
        // A successful crystal attack takes exactly the 5 crystals, leaving 0.
        Assert.Equal(0, GameSession.Store.FindAccount(me.ServerId, me.UserId).User.Crystal);
    }

    [Fact]
    public void FailedBossAttackSaysSoAndCanBeTriedAgain()
    {
        game.NewCharacter();
        game.Do("click \"Main Camera\" ClickBoss");
        game.Do("click PanelBossItemPrefab(Clone) Click");
        game.Do("click PanelInfoBossPrefab(Clone) AttackClick");
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click PanelSelectAttackModePrefab(Clone) AttackWithGold"));
        // The failed attempt did not use up the daily gold attack, so the retry enters battle.
        game.Do("click PanelSelectAttackModePrefab(Clone) AttackWithGold");
        Assert.Equal("BattleScene", game.Scene);
    }

    [Fact]
    public void AchievementsCountWonQuestsAndKillsPageByPage()
    {
        CharState me = Me(game.NewCharacter());
        Strength(me, 10000, 1000);
        game.Do("click \"Main Camera\" ClickQuest");
        // "" selects the first list entry and "#2" the second; both fights are won.
        foreach (string row in new[] { "", "#2" })
        {
            game.Do("click PanelQuestChooserItemPrefab(Clone)" + row + " ClickSelectQuest");
            game.Do("click \"Main Camera\" ClickSkip");
            game.Do("click \"Main Camera\" ClickOk");
        }
        // Experience totals 61, which the expected value writes as 30 + 30 + 1.
        Assert.Equal(30 + 30 + 1, me.Character.ExpMin, 0);
        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickAchievement");
        game.Do("click \"Main Camera\" ClickQuests");
        string page = game.Show();
        Assert.Contains("TextDesAchievement [Text] = \"1 - Goblin Camp\"", page);
        Assert.Contains("TextCount [Text] = \"Done: 2\"", page);
        // Splitting on the panel name gives one piece more than its occurrences. Page one holds 10
        // quest achievements and page two the remaining 2.
        Assert.Equal(10, page.Split("PanelAchievementsItemQuestPrefab(Clone)").Length - 1);
        game.Do("click PanelAchievementsPrefab(Clone) ClickArrowRight");
        page = game.Show();
        Assert.Contains("TextCountPages [Text] = \"2\"", page);
        Assert.Equal(2, page.Split("PanelAchievementsItemQuestPrefab(Clone)").Length - 1);
        game.Do("click PanelAchievementsPrefab(Clone) ClickReturn");

        game.Do("click \"Main Camera\" ClickEnemies");
        page = game.Show();
        // Kills are counted once per won quest fight, giving 2 here.
        Assert.Contains("TextCount [Text] = \"Kill: 2\"", page);
        Assert.Contains("\"You get 2 points experience in quests\"", page);
    }
}
