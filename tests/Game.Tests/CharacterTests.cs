using Xunit;

public class CharacterTests
{
    [Fact]
    public void SplashOpensLoginAndServerChoiceShows()
    {
        GameSession game = new GameSession();
        Assert.Equal("LoginScene", game.Scene);
        game.Do("click \"Main Camera\" ServerEclipseClick");
        Assert.Contains("TextServerSelected [Text] = \"Server: Eclipse\"", game.Show());
        game.Do("click \"Main Camera\" ServerSelectClick");
        game.Do("click \"Main Camera\" ServerNeonClick");
        Assert.Contains("\"Server: Neon\"", game.Show());
    }

    [Fact]
    public void NewCharacterOpensItsProfile()
    {
        GameSession game = new GameSession();
        string name = game.NewCharacter(profession: 1);
        string profile = game.Show();
        Assert.Contains("\"" + name + "\"", profile);
        Assert.Equal(name, AppManager.instance.CharacterObject.Name);
    }
}
