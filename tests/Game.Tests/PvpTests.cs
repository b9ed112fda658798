/*
 * Plays the duel list, search, ranking list and attacks through GameSession against characters in
 * the shared GameSession.Store. Expected ranks come from the Rank helper, and displayed ranks are
 * parsed from the ranking panel by Ranks. Most tests use TwoPlayers so there is a foe on another
 * account while the second character stays signed in. Some tests change scores, stats or energy
 * directly on CharState to set up a case. Offline steps check that the failure text shows, or that
 * no panel opens, before the same step succeeds online.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

/// <summary>PvP and ranking (jobs 24-28), played through PvpScript and its panels.</summary>
public class PvpTests
{
    private readonly GameSession game = new GameSession();

    private static CharState Char(string name)
    {
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    /// <summary>
    /// Counts the characters on the same server ranked above the given one: a higher score, or an
    /// equal score with a lower Id. Example: with scores 1200, 1000 (Id 3) and 1000 (Id 7), the Id
    /// 7 character ranks 3.
    /// </summary>
    private static int Rank(CharState me)
    {
        return GameSession.Store.Characters.Count(c => c.ServerId == me.ServerId && (c.Score > me.Score || c.Score == me.Score && c.Id < me.Id)) + 1;
    }

    /// <summary>A first account's character, then a second account's, which stays logged in.</summary>
    private string[] TwoPlayers()
    {
        string foe = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickLogoff");
        game.Do("click \"Main Camera\" ClickLogoff");
        return new[] { foe, game.NewCharacter() };
    }

    [Fact]
    public void DuelListShowsMyRankAndTheSearchFindsAPlayerByName()
    {
        string[] names = TwoPlayers();
        CharState me = Char(names[1]);
        game.Do("click \"Main Camera\" ClickPvp");
        string duel = game.Show();
        // A new character's score is 1000, and the line shows its computed rank.
        Assert.Contains("TextPositionCharacter [Text] = \"Ranking: " + Rank(me) + "º    Score: 1000\"", duel);
        int others = GameSession.Store.Characters.Count(c => c.ServerId == me.ServerId) - 1;
        // The duel list shows up to three other characters of the server and not the player's own
        // name.
        Assert.Equal(Math.Min(3, others), duel.Split("[PanelPvpCharacterScript]").Length - 1);
        Assert.DoesNotContain("= \"" + names[1] + "\"", duel);

        game.Do("click \"Main Camera\" ClickButtonSearch");
        game.Do("click \"Main Camera\" ClickSearch");
        Assert.Contains("= \"Character's Name field is empty\"", game.Show());
        game.Do("type InputFieldNameSearch Nobodyhere");
        game.Do("click \"Main Camera\" ClickSearch");
        Assert.Contains("= \"Character not found\"", game.Show());
        game.Do("type InputFieldNameSearch " + names[0]);
        game.Do("click \"Main Camera\" ClickSearch");
        Assert.Contains("TextNameCharacter [Text] = \"" + names[0] + "\"", game.Show());
    }

    [Fact]
    public void RankingListPagesByRangeAroundMyRankAndJumpsToAPosition()
    {
        CharState me = Char(game.NewCharacter());
        // Filler copies bring the server to 120 characters so the ranking list has ranks beyond
        // one page.
        me.Score = 0;   // last, on a server filled up to 120 characters
        for (int i = GameSession.Store.Characters.Count(c => c.ServerId == me.ServerId); i < 120; i++)
        {
            // Each copy gets a new id and name, so Rank and the list treat it as a separate
            // character.
            CharacterObject filler = Store.Copy(me.Character);
            filler.Id = GameSession.Store.NewId();
            filler.Name = GameSession.NewName("Filler");
            GameSession.Store.Characters.Add(new CharState { ServerId = me.ServerId, UserId = me.UserId, Character = filler });
        }
        int last = Rank(me);
        game.Do("click \"Main Camera\" ClickPvp");
        game.Do("click \"Main Camera\" ClickButtonRanking");
        // The list opens on the 51 ranks ending at the player's. Loading toward the top adds 50
        // more above, and loading toward the bottom returns to the first range.
        Assert.Equal(Enumerable.Range(last - 50, 51), Ranks());
        game.Do("click PanelShowRankingList(Clone) ClickLoadMorePlayersToTop");
        Assert.Equal(Enumerable.Range(last - 100, 101), Ranks());
        game.Do("click PanelShowRankingList(Clone) ClickLoadMorePlayersToBottom");
        Assert.Equal(Enumerable.Range(last - 50, 51), Ranks());

        // A position past the last is replaced in the input field by the last rank.
        game.Do("type InputFieldPositionSearch " + (last + 1));
        game.Do("click PanelShowRankingList(Clone) ClickSearchPlayerByPosition");
        Assert.Contains("InputFieldPositionSearch [InputField] = \"" + last + "\"", game.Show());
        // Searching position 2 shows ranks 1 to 52, and the top rows use the top item script.
        game.Do("type InputFieldPositionSearch 2");
        game.Do("click PanelShowRankingList(Clone) ClickSearchPlayerByPosition");
        Assert.Equal(Enumerable.Range(1, 52), Ranks());
        Assert.Contains("[PanelPvpCharacterTopItemPrefabScript, Image]", game.Show());
    }

    [Fact]
    public void RankingListOutlivesALostConnectionAndOpensWithoutMyRow()
    {
        string[] names = TwoPlayers();
        // A score of a million ranks the first character first, so the top row is known.
        Char(names[0]).Score = 1000000;   // first: a top row
        game.Do("click \"Main Camera\" ClickPvp");
        // The ranking list is opened while offline, then left online with Return.
        game.DoOffline("click \"Main Camera\" ClickButtonRanking");
        game.Do("click PanelShowRankingList(Clone) ClickReturn");

        // Deleted on another device, the signed-in character has no row: the list opens from the top.
        GameSession.Store.Characters.Remove(Char(names[1]));
        game.Do("click \"Main Camera\" ClickButtonRanking");
        // With the player's row gone, the first rank listed is 1 and no loading panel remains.
        Assert.Equal(1, Ranks().FirstOrDefault());
        Assert.DoesNotContain("PanelLoadingPrefab(Clone)", game.Show());

        game.Do("type InputFieldPositionSearch 1");
        // Offline, neither the position search nor the row click opens the details panel. Online,
        // the click shows rank 1.
        game.DoOffline("click PanelShowRankingList(Clone) ClickSearchPlayerByPosition");
        Assert.DoesNotContain("PanelShowDetailsCharacterPrefab(Clone)", game.DoOffline("click PanelPvpCharacterTopItemPrefab(Clone) Click"));
        game.Do("click PanelPvpCharacterTopItemPrefab(Clone) Click");
        Assert.Contains("TextCharacterRanking [Text] = \"Ranking: 1º\"", game.Show());
    }

    /// <summary>
    /// Takes the dump after the ranking panel's marker and parses every Ranking label into its
    /// number, in display order.
    /// </summary>
    private IEnumerable<int> Ranks()
    {
        string list = game.Show().Split("PanelShowRankingList(Clone)")[1];
        return Regex.Matches(list, "Ranking: (\\d+)º\"").Select(m => int.Parse(m.Groups[1].Value));
    }

    [Fact]
    public void AnotherPlayerIsInspectedAndAttackedAndTheScoresMove()
    {
        string[] names = TwoPlayers();
        CharState foe = Char(names[0]), me = Char(names[1]);
        // The foe's first card is equipped so the details panel lists it. The player's HP and
        // damage are raised so the attack ends in a victory.
        foe.Cards[0].Equiped = true;
        me.Character.Hp = 10000;
        me.Character.Dmg = 1000;
        game.Do("click \"Main Camera\" ClickPvp");
        game.Do("click \"Main Camera\" ClickButtonSearch");
        game.Do("type InputFieldNameSearch " + names[0]);
        game.Do("click \"Main Camera\" ClickSearch");
        game.Do("click PanelPvpCharacterPrefab(Clone) Click");
        string details = game.Show();
        // The expected HP is read from Battle.Fighter for the foe, and the nine empty slots show
        // that nothing else is equipped.
        Assert.Contains("TextHpValue [Text] = \"" + Battle.Fighter(foe).Hp + "\"", details);
        Assert.Contains("DescriptionCard [Text] = \"" + foe.Cards[0].ItemCardObject.ItemObject.Name + "\"", details);
        Assert.Equal(9, details.Split("TextDescription [Text] = \"Unequip\"").Length - 1);

        game.Do("click PanelShowDetailsCharacterPrefab(Clone) ClickAttackPlayer");
        Assert.Equal("BattleScene", game.Scene);
        // Skipping the battle shows a 20-point gain. The player goes from 1000 to 1020 and the foe
        // from 1000 to 990, with one victory and one defeat, and energy is checked at 45.
        game.Do("click \"Main Camera\" ClickSkip");
        Assert.Contains("PanelScoreItemPrefab(Clone) [Text] = \"20\"", game.Show());
        Assert.Equal(new[] { 1020, 1, 990, 1 }, new[] { me.Score, me.Victories, foe.Score, foe.Defeats });
        Assert.Equal(45, me.Character.EnergyMin, 0);

        // With 4 energy the second attack is refused and the score stays at 1020.
        me.Character.EnergyMin = 4;
        game.Do("click \"Main Camera\" ClickOk");
        game.Do("click \"Main Camera\" ClickButtonSearch");
        game.Do("type InputFieldNameSearch " + names[0]);
        game.Do("click \"Main Camera\" ClickSearch");
        game.Do("click PanelPvpCharacterPrefab(Clone) Click");
        game.Do("click PanelShowDetailsCharacterPrefab(Clone) ClickAttackPlayer");
        Assert.Contains("= \"Insufficient energy!\"", game.Show());
        Assert.Equal(1020, me.Score);
    }

    [Fact]
    public void DuelSearchDetailsAndAttackOutliveALostConnection()
    {
        string[] names = TwoPlayers();
        // Each offline step shows the error or opens no details panel. The same step repeated
        // online moves on, ending in the battle scene.
        game.DoOffline("click \"Main Camera\" ClickPvp");
        game.Do("click \"Main Camera\" ClickButtonSearch");
        game.Do("type InputFieldNameSearch " + names[0]);
        Assert.Contains("= \"Fail to connect server\"", game.DoOffline("click \"Main Camera\" ClickSearch"));

        game.Do("click \"Main Camera\" ClickSearch");
        Assert.DoesNotContain("PanelShowDetailsCharacterPrefab(Clone)", game.DoOffline("click PanelPvpCharacterPrefab(Clone) Click"));

        game.Do("click PanelPvpCharacterPrefab(Clone) Click");
        Assert.Contains("= \"Fail to connect server\"", game.DoOffline("click PanelShowDetailsCharacterPrefab(Clone) ClickAttackPlayer"));
        game.Do("click PanelShowDetailsCharacterPrefab(Clone) ClickAttackPlayer");
        Assert.Equal("BattleScene", game.Scene);
    }
}
