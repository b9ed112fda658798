/*
 * Sends a message from one player's character to another's through GameSession and then reads and
 * answers it as the receiver. The first character is made, both logoffs leave its account, and a
 * second account's character becomes the sender. After sending, the test logs in as the receiver's
 * account, found in GameSession.Store by its server and user ids. The final check reads the
 * sender's last stored message to confirm the reply's fields.
 */
using GameServer;
using Xunit;

/// <summary>Messages between players (jobs 56, 57), played through MessageScript and its panels.</summary>
public class MessageTests
{
    private readonly GameSession game = new GameSession();

    [Fact]
    public void MessageReachesTheNamedCharacterWhoReadsAndReplies()
    {
        string receiver = game.NewCharacter();
        CharState other = GameSession.Store.Characters.Find(c => c.Character.Name == receiver);
        // Two logoffs leave the first account before the sender's character is created, as
        // PvpTests' TwoPlayers does.
        game.Do("click \"Main Camera\" ClickLogoff");
        game.Do("click \"Main Camera\" ClickLogoff");
        string sender = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickMessage");
        game.Do("click \"Main Camera\" SystemClick");
        // The inbox preview shows the opening words of a message followed by an ellipsis.
        Assert.Contains("TextInitMessage [Text] = \"Welcome to the game...\"", game.Show());
        game.Do("click \"Main Camera\" SendMessageClick");
        game.Do("type InputFieldPlayerName Nobodyhere");
        // With only an unknown name typed, the empty subject is refused before any confirmation
        // panel opens. The wait clears that message.
        game.Do("click PanelWriteMessagePrefab(Clone) SendClick");
        string refused = game.Show();
        Assert.Contains("= \"Subject field is empty\"", refused);
        Assert.DoesNotContain("PanelConfirm", refused);
        game.Do("wait 6");
        game.Do("type InputFieldMessageTitle Duel");
        game.Do("type InputFieldMessage Meet me at the arena tonight");
        game.Do("click PanelWriteMessagePrefab(Clone) SendClick");
        // The unknown character name is refused only after the send is confirmed.
        game.Do("click PanelWriteMessagePrefab(Clone) YesConfirmClick");
        Assert.Contains("= \"Character not found\"", game.Show());
        game.Do("type InputFieldPlayerName " + receiver);
        game.Do("click PanelWriteMessagePrefab(Clone) SendClick");
        game.Do("click PanelWriteMessagePrefab(Clone) YesConfirmClick");
        Assert.DoesNotContain("PanelWriteMessagePrefab(Clone)", game.Show());

        game.Do("click \"Main Camera\" MenuClick");
        game.Do("click \"Main Camera\" ClickLogoff");
        game.Do("click \"Main Camera\" ClickLogoff");
        game.Login(GameSession.Store.FindAccount(other.ServerId, other.UserId).User.Username, "Secret123");
        // Picks the first listed character of the receiver's account and enters the game with it.
        game.Do("click PanelCharacterChooserItemPrefab(Clone) Click");
        game.Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickSelectCharacter");
        game.Do("click \"Main Camera\" ClickMessage");
        Assert.Contains("TextInitMessage [Text] = \"Meet me at the arena...\"", game.Show());
        game.Do("click PanelMessageItemPrefab(Clone) Click");
        // The viewer joins sender, subject and body with blank lines between them.
        Assert.Contains("= \"From: " + sender + "\\n\\nSubject: Duel\\n\\nMessage:\\nMeet me at the arena tonight\"", game.Show());
        game.Do("click PanelViewMessagePrefab(Clone) ReplyClick");
        game.Do("type InputFieldMessageTitle Re Duel");
        game.Do("type InputFieldMessage I will be there");
        game.Do("click PanelWriteMessagePrefab(Clone) SendClick");
        game.Do("click PanelWriteMessagePrefab(Clone) YesConfirmClick");
        Assert.DoesNotContain("PanelViewMessagePrefab(Clone)", game.Show());
        // The reply is the last entry in the sender's list. Its sender name is the receiver's
        // character, and its message type id is 1.
        CharacterMessageObject reply = GameSession.Store.Characters.Find(c => c.Character.Name == sender).Messages[^1];
        Assert.Equal(new object[] { receiver, "Re Duel", "I will be there", 1 }, new object[] { reply.CharacterNameSender, reply.Subject, reply.Text, reply.MessageTypeObject.Id });
    }
}
