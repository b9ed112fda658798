/*
 * Drives the story screen through GameSession's text commands and checks both the dump returned by
 * Show and the shared static GameSession.Store. Each test first makes a new character, so looking
 * up the vote on act id 1 finds that character's own record. The first act's Vote2 count is read
 * before voting, and the check is that count plus one.
 */
using GameServer;
using Xunit;

/// <summary>Story acts and votes (jobs 58, 59), played through HistoryScript and its panels.</summary>
public class HistoryTests
{
    private readonly GameSession game = new GameSession();

    [Fact]
    public void ActIsReadAndTheVoteIsKeptForTheCharacter()
    {
        string name = game.NewCharacter();
        CharState me = GameSession.Store.Characters.Find(c => c.Character.Name == name);
        // Captured before the click because the catalogue lives in the static store that all
        // sessions share, so the expected value is relative rather than fixed.
        int votes = GameSession.Store.Catalogue.acts[0].Vote2;
        game.Do("click \"Main Camera\" ClickHistory");
        game.Do("click ButtonActItemPrefab(Clone) ActClick");
        string act = game.Show();
        Assert.Contains("TextNameAct [Text] = \"Act I\"", act);
        Assert.Contains("village Urush", act);
        game.Do("click PanelHistoryPrefab(Clone) VoteClick");
        Assert.Contains("TextOptionTwo [Text] = \"2: The mage adopts the boy as his apprentice.\"", game.Show());
        game.Do("click PanelVotePrefab(Clone) VoteTwoClick");
        // Once the vote is cast, the vote button is gone from the act panel.
        Assert.DoesNotContain("ButtonVote", game.Show());
        Assert.Equal(2, me.Votes.Find(v => v.ActObject.Id == 1).VoteOption);
        Assert.Equal(votes + 1, GameSession.Store.Catalogue.acts[0].Vote2);

        // Going back to the menu and reopening history shows the vote was kept: the first act
        // offers no vote button, while the second act's panel (#2 picks the second clone) still
        // does.
        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickHistory");
        game.Do("click ButtonActItemPrefab(Clone) ActClick");
        Assert.DoesNotContain("ButtonVote", game.Show());
        game.Do("click PanelHistoryPrefab(Clone) ReturnClick");
        game.Do("click ButtonActItemPrefab(Clone)#2 ActClick");
        Assert.Contains("ButtonVote", game.Show());
    }

    [Fact]
    public void FailedVoteSaysSoAndCanBeCastAgain()
    {
        string name = game.NewCharacter();
        CharState me = GameSession.Store.Characters.Find(c => c.Character.Name == name);
        game.Do("click \"Main Camera\" ClickHistory");
        game.Do("click ButtonActItemPrefab(Clone) ActClick");
        game.Do("click PanelHistoryPrefab(Clone) VoteClick");
        // DoOffline returns the dump taken while the server cannot be reached. The same click then
        // succeeds online, and option 2 is recorded.
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click PanelVotePrefab(Clone) VoteTwoClick"));
        game.Do("click PanelVotePrefab(Clone) VoteTwoClick");
        Assert.Equal(2, me.Votes.Find(v => v.ActObject.Id == 1).VoteOption);
    }
}
