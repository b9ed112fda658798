/*
 * Walks the registration and login forms through GameSession, checking the message each failed
 * step shows and the scene it reaches. The register test corrects one field at a time, and each
 * step checks the message for the field still wrong. Once the form passes, the scene switches to
 * LoginScene. Registering the same name again goes back to RegisterScene with an in-use message.
 * The login test checks an empty password, then a wrong one, then a success that reaches character
 * selection.
 */
using Xunit;

public class LoginTests
{
    /// <summary>Taps Register with the form as typed so far, and returns the message shown; the message then times out.</summary>
    private static string RegisterMessage(GameSession game)
    {
        game.Do("click \"Main Camera\" ClickRegisterUser");
        // The dump is read before the wait, because the message has timed out afterwards.
        string shown = game.Show();
        game.Do("wait 6");
        return shown;
    }

    [Fact]
    public void RegisterChecksEachFieldThenCreatesTheAccountOnce()
    {
        GameSession game = new GameSession();
        string user = GameSession.NewName("user");
        game.Do("click \"Main Camera\" ClickRegister");
        Assert.Contains("User name field is empty", RegisterMessage(game));
        game.Do("type InputFieldUserName " + user);
        // Five characters fail the length rule. The next password is long enough but fails the
        // format check.
        game.Do("type InputFieldPassword abcde");
        Assert.Contains("The field password must have at least 7 characters.", RegisterMessage(game));
        game.Do("type InputFieldPassword abcdefg_");
        game.Do("type InputFieldConfirmPassword abcdefg_");
        Assert.Contains("The password is not in the correct format", RegisterMessage(game));
        game.Do("type InputFieldPassword Secret123");
        game.Do("type InputFieldConfirmPassword Secret124");
        Assert.Contains("The passwords are not equal, verify", RegisterMessage(game));
        game.Do("type InputFieldConfirmPassword Secret123");
        game.Do("type InputFieldEmail user.mail.com");
        Assert.Contains("Email invalid, verify", RegisterMessage(game));
        game.Do("type InputFieldEmail " + user + "@mail.com");
        game.Do("type InputFieldNickname " + user);
        Assert.Contains("User name and Nickname can't be equal.", RegisterMessage(game));
        game.Do("type InputFieldNickname " + user + "nick");
        game.Do("click \"Main Camera\" ClickRegisterUser");
        Assert.Equal("LoginScene", game.Scene);

        // The Register helper repeats an existing user name, which is refused.
        game.Register(user, "Secret123");
        Assert.Equal("RegisterScene", game.Scene);
        Assert.Contains("User name already in use", game.Show());
    }

    [Fact]
    public void LoginRefusesEmptyAndWrongPasswordsThenOpensTheCharacterList()
    {
        GameSession game = new GameSession();
        string user = GameSession.NewName("user");
        game.Register(user, "Secret123");
        // An empty password is refused before the credentials are checked. A wrong password gets
        // the generic invalid message, and the scene stays on login.
        game.Login(user, "");
        Assert.Contains("ErrorText [Text] = \"Password field is empty\"", game.Show());
        game.Login(user, "Secret999");
        Assert.Contains("ErrorText [Text] = \"User/Password Invalid, verify\"", game.Show());
        Assert.Equal("LoginScene", game.Scene);
        game.Login(user, "Secret123");
        Assert.Equal("CharacterSelectionScene", game.Scene);
        // A positive UserId on the shared AppManager shows the login was accepted.
        Assert.True(AppManager.instance.UserId > 0);

        // Logging off returns to the login form with the user name filled in and the password
        // nowhere in the dump.
        game.Do("click \"Main Camera\" ClickLogoff");
        string again = game.Show();
        Assert.Contains("InputFieldUsername [InputField] = \"" + user + "\"", again);
        Assert.DoesNotContain("Secret123", again);
    }
}
