/*
 * Covers skills and the tavern by driving a GameSession with click commands and reading the
 * rendered screen text. The helpers seed state directly in the static store: Learned adds
 * catalogue skills without the learn flow, and Account reaches the user record that holds the
 * crystals. Counts of prefab clones in the screen text stand in for list lengths. Prices and
 * balances in the asserts are worked from the starting values in the summary above.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>Skills (jobs 16-19) through SkillScript and its panels, and the tavern (jobs 53-55) through TabernaScript.
/// A new character has 1 skill point, 500 gold, 60 crystals and 50 energy.</summary>
public class SkillTests
{
    /// <summary>
    /// A fresh session per test instance; the store behind it is static and shared.
    /// </summary>
    private readonly GameSession game = new GameSession();

    private CharState NewCharacter()
    {
        string name = game.NewCharacter();
        // The name from NewCharacter is the only key used to find the stored state.
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    private static UserObject Account(CharState me)
    {
        // Crystals belong to the account, found by server and user id, not to the character.
        return GameSession.Store.FindAccount(me.ServerId, me.UserId).User;
    }

    private static void Learned(CharState me, params int[] skillIds)
    {
        // Skills are attached by catalogue id straight onto the character, bypassing skill points
        // and the learn button.
        me.Skills.AddRange(skillIds.Select(id => new CharacterSkillObject { SkillObject = GameSession.Store.Catalogue.skills.Find(s => s.Id == id) }));
    }

    private static int Count(string shown, string part)
    {
        // n occurrences split the text into n + 1 pieces; "a|b|c" split on "|" gives 3 pieces and
        // a count of 2.
        return shown.Split(part).Length - 1;
    }

    [Fact]
    public void SkillsAreListedWithThePointsTheLevelGives()
    {
        CharState me = NewCharacter();
        game.Do("click \"Main Camera\" ClickSkills");
        string active = game.Show();
        Assert.Contains("TextPointsSkill [Text] = \"You have 1 skill point to use\"", active);
        Assert.Equal(9, Count(active, "PanelSkillItemPrefab(Clone)"));
        game.Do("click \"Main Camera\" ClickPassiveSkills");
        // The passive tab lists 3 skills against 9 on the active tab.
        Assert.Equal(3, Count(game.Show(), "PanelSkillItemPrefab(Clone)"));

        // The level is changed in the store, so the screen is reopened through the menu to render
        // it again.
        me.Character.Level = 9;
        game.Do("click \"Main Camera\" ClickMenu");
        game.Do("click \"Main Camera\" ClickSkills");
        // Level 9 gives 3 points, and the wording switches to the plural.
        Assert.Contains("\"You have 3 skills points to use\"", game.Show());
    }

    [Fact]
    public void LearningSpendsThePointAndWithoutPointsIsRefused()
    {
        CharState me = NewCharacter();
        game.Do("click \"Main Camera\" ClickSkills");
        game.Do("click PanelSkillItemPrefab(Clone)#1 Click");
        game.Do("click PanelSkillDescriptionPrefab(Clone) ClickLearnSkill");
        string learned = game.Show();
        Assert.Contains("\"Congratulations, You have learned Heavy Strike skill!\"", learned);
        // Spending the only point removes the points line entirely.
        Assert.DoesNotContain("TextPointsSkill", learned);
        Assert.Equal(1, me.Skills.Single().SkillObject.Id);

        game.Do("click PanelSkillItemPrefab(Clone)#2 Click");
        game.Do("click PanelSkillDescriptionPrefab(Clone) ClickLearnSkill");
        Assert.Contains("\"You do not have enough skill points\"", game.Show());
        // The refused second learn adds nothing to the skill list.
        Assert.Single(me.Skills);
        game.Do("click PanelSkillDescriptionPrefab(Clone) ClickReturn");
        game.Do("click PanelSkillItemPrefab(Clone)#1 Click");
        // An already learned skill shows no learn button.
        Assert.DoesNotContain("ButtonLearnSkill", game.Show());
    }

    [Fact]
    public void LearnedActiveSkillsFillAndLeaveTheBattleSlots()
    {
        CharState me = NewCharacter();
        Learned(me, 4, 7);
        game.Do("click \"Main Camera\" ClickSkills");
        game.Do("click \"Main Camera\" ClickPanelUsedSkills");
        // Both learned skills, ids 4 and 7, are offered for the battle slots.
        Assert.Equal(2, Count(game.Show(), "PanelSkillToUseItemPrefab(Clone)"));
        game.Do("click PanelSkillToUseItemPrefab(Clone)#1 Click");
        game.Do("click PanelSkillToUseDescriptionPrefab(Clone) ClickSlotTwo");
        Assert.DoesNotContain("PanelSkillToUseDescriptionPrefab(Clone)", game.Show());
        // Choosing a slot closes the description and stores slot 2 on the first skill.
        Assert.Equal(2, me.Skills[0].Slot);

        game.Do("click PanelSkillToUseItemPrefab(Clone)#2 Click");
        game.Do("click PanelSkillToUseDescriptionPrefab(Clone) ClickSlotTwo");
        // Putting the second skill into slot 2 moves the first back to 0, so a slot holds one
        // skill at a time.
        Assert.Equal(new[] { 0, 2 }, me.Skills.Select(s => s.Slot));

        game.Do("click \"Main Camera\" ClickCleanSlotOne");
        game.Do("click \"Main Camera\" ClickCleanSlotTwo");
        // Clearing slot one while it is empty shows no message.
        Assert.DoesNotContain("PanelMessagePrefab", game.Show());
        Assert.All(me.Skills, s => Assert.Equal(0, s.Slot));
    }

    [Fact]
    public void ASlottedSkillWithoutLocalArtworkLeavesTheOtherSlotsDrawn()
    {
        CharState me = NewCharacter();
        // Id 99 is not taken from the catalogue and has no picture of its own; it sits in slot 1.
        me.Skills.Add(new CharacterSkillObject { SkillObject = new SkillObject { Id = 99, Name = "Newcomer", Active = true }, Slot = 1 });
        Learned(me, 4);
        // Index 1 is skill 4, added after the newcomer, now placed in slot 2.
        me.Skills[1].Slot = 2;
        game.Do("click \"Main Camera\" ClickSkills");
        game.Do("click \"Main Camera\" ClickPanelUsedSkills");
        string used = game.Show();
        Assert.DoesNotContain("PanelLoadingPrefab(Clone)", used);
        // The loading panel must not stay up, and slot two still shows skill 4's picture.
        Assert.Contains("PanelSkillTwo [Image] = picture \"Quick Stab\"", used);
    }

    [Fact]
    public void BeerCostsLevelTimesGoldAndGivesEnergy()
    {
        CharState me = NewCharacter();
        me.Character.Level = 3;
        game.Do("click \"Main Camera\" ClickTaberna");
        game.Do("click \"Main Camera\" ClickMenu");
        // The tavern is reopened so the price reflects the level of 3 set above.
        game.Do("click \"Main Camera\" ClickTaberna");
        // Three times 120 gives the 360 shown.
        Assert.Contains("TextPriceGold [Text] = \"360 \"", game.Show());
        game.Do("click \"Main Camera\" ClickDrinkBeer");
        Assert.Contains("TextQuantityGold [Text] = \"140\"", game.Show());
        // 500 - 360 leaves 140 gold, and energy goes from 50 to 80.
        Assert.Equal(80, me.Character.EnergyMin, 0);

        game.Do("click \"Main Camera\" ClickDrinkBeer");
        string refused = game.Show();
        Assert.Contains("\"You do not have enough gold\"", refused);
        // 140 is below 360, so the second beer is refused and the balance shown is unchanged.
        Assert.Contains("TextQuantityGold [Text] = \"140\"", refused);
    }

    [Fact]
    public void ALostConnectionInSkillsOrTavernIsShownAndTheScreenStaysUsable()
    {
        NewCharacter();
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click \"Main Camera\" ClickSkills"));

        game.Do("wait 6");
        game.Do("click \"Main Camera\" ClickMenu");
        game.DoOffline("click \"Main Camera\" ClickTaberna");
        game.Do("wait 6");
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click \"Main Camera\" ClickDrinkBeer"));
        game.Do("wait 6");
        game.Do("click \"Main Camera\" ClickDrinkBeer");
        // After the failed attempts one beer brings 500 down to 380, so only the online attempt
        // was charged.
        Assert.Contains("TextQuantityGold [Text] = \"380\"", game.Show());
    }

    [Fact]
    public void WineIsDrunkOnlyAfterItsConfirmationAndWithEnoughCrystals()
    {
        CharState me = NewCharacter();
        game.Do("click \"Main Camera\" ClickTaberna");
        game.Do("click \"Main Camera\" ClickDrinkWine");
        Assert.Contains("TextConfirmation [Text] = \"Drink wine for 12 crystals. Confirm?\"", game.Show());
        game.Do("click \"Main Camera\" ClickNoConfirmAction");
        // Declining the confirmation leaves the 60 starting crystals untouched.
        Assert.Equal(60, Account(me).Crystal);

        game.Do("click \"Main Camera\" ClickDrinkWine");
        game.Do("click \"Main Camera\" ClickYesConfirmAction");
        string drunk = game.Show();
        Assert.Contains("TextQuantityCrystal [Text] = \"48\"", drunk);
        Assert.DoesNotContain("PanelConfirmAction", drunk);
        // 60 - 12 leaves 48 crystals, energy goes from 50 to 100, and the confirmation panel
        // closes.
        Assert.Equal(100, me.Character.EnergyMin, 0);

        Account(me).Crystal = 11;
        game.Do("click \"Main Camera\" ClickDrinkWine");
        game.Do("click \"Main Camera\" ClickYesConfirmAction");
        Assert.Contains("\"You do not have enough crystals\"", game.Show());
        // 11 is one short of 12, so the refusal leaves the balance as it was.
        Assert.Equal(11, Account(me).Crystal);
    }

    [Fact]
    public void ResettingSkillsCostsFiftyCrystalsAndGivesThePointsBack()
    {
        CharState me = NewCharacter();
        Learned(me, 1);
        // 49 is one short of the 50 the reset costs.
        Account(me).Crystal = 49;
        game.Do("click \"Main Camera\" ClickTaberna");
        game.Do("click \"Main Camera\" ClickResetSkillPoints");
        Assert.Contains("\"Reset my skill points for 50 crystals. Confirm?\"", game.Show());
        game.Do("click \"Main Camera\" ClickYesConfirmAction");
        Assert.Contains("\"You do not have enough crystals\"", game.Show());
        Assert.Single(me.Skills);

        Account(me).Crystal = 60;
        game.Do("click \"Main Camera\" ClickResetSkillPoints");
        game.Do("click \"Main Camera\" ClickYesConfirmAction");
        // 60 - 50 leaves 10 crystals.
        Assert.Contains("TextQuantityCrystal [Text] = \"10\"", game.Show());
        game.Do("click \"Main Camera\" ClickMenu");
        game.Do("click \"Main Camera\" ClickSkills");
        Assert.Contains("\"You have 1 skill point to use\"", game.Show());
        // The reset removes every learned skill and returns the one point it cost.
        Assert.Empty(me.Skills);
    }
}
