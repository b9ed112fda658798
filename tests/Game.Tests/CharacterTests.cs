/*
 * Walks the login and character screens, each test with its own GameSession: choosing a server,
 * creating a character with its name checks, the four-character limit, profile and stats, offline
 * failures, log-off and delete, and the tutorial. The checks read only the printed scene and the
 * active scene's name.
 */
using System.Text.RegularExpressions;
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
    public void CreateChecksTheNameAndTheListShowsTheNewCharacter()
    {
        GameSession game = new GameSession();
        string user = GameSession.NewName("user");
        game.Register(user, "Secret123");
        game.Login(user, "Secret123");
        Assert.DoesNotContain("PanelCharacterChooserItemPrefab", game.Show());
        game.Do("click \"Main Camera\" ClickCreateNewCharacter");
        game.Do("click \"Main Camera\" ClickPanelRace");
        // Chooser rows follow CreateCharacter's order: race #2 Elf, class #3 Mage, profession #3
        // Miner.
        game.Do("click PanelRaceChooserItemPrefab(Clone)#2 Click");
        Assert.Contains("PanelRace [Text] = \"Elf\"", game.Show());
        game.Do("click \"Main Camera\" ClickPanelClass");
        game.Do("click PanelClassChooserItemPrefab(Clone)#3 Click");
        game.Do("click \"Main Camera\" ClickPanelProfession");
        game.Do("click PanelProfessionChooserItemPrefab(Clone)#3 Click");
        game.Do("click \"Main Camera\" ClickNext");
        // An empty name is refused first.
        game.Do("click \"Main Camera\" ClickCreate");
        Assert.Contains("Character's Name field is empty", game.Show());
        // Lets the first message close so the next refusal is the one printed.
        game.Do("wait 6");
        game.Do("type InputFieldName Two Words");
        game.Do("click \"Main Camera\" ClickCreate");
        // A name with a space is refused.
        Assert.Contains("The field Character's Name can not contain", game.Show());
        string name = GameSession.NewName("Elf");
        game.Do("type InputFieldName " + name);
        game.Do("click \"Main Camera\" ClickCreate");
        Assert.Equal("CharacterSelectionScene", game.Scene);
        string list = game.Show();
        Assert.Contains("TextName [Text] = \"" + name + "\"", list);
        Assert.Contains("TextRace [Text] = \"Elf\"", list);
        Assert.Contains("TextClass [Text] = \"Mage\"", list);
        Assert.Contains("TextProfession [Text] = \"Miner\"", list);
        Assert.Contains("TextLevel [Text] = \"1\"", list);
    }

    [Fact]
    public void FourCharactersHideCreateAndATakenNameIsRefused()
    {
        GameSession game = new GameSession();
        string taken = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickLogoff");
        // The same account tries the name its first character already has.
        game.CreateCharacter(taken, 1, 1, 1);
        Assert.Contains("already in use", game.Show());
        game.Do("click \"Main Camera\" ClickCancel");
        // The refused attempt was cancelled, so the account holds 1 character; three more make 4,
        // the limit, which hides the create button.
        for (int i = 0; i < 3; i++)
        {
            game.CreateCharacter(GameSession.NewName("Hero"), 1, 1, 1);
        }
        string list = game.Show();
        Assert.Equal(4, Regex.Matches(list, "PanelCharacterChooserItemPrefab").Count);
        Assert.DoesNotContain("ButtonCreate", list);
        Assert.Contains("HaveMaxCharacter [Text] = \"You have reached the maximum of 4 characters\"", list);
    }

    [Fact]
    public void SelectedCharacterShowsProfileStatsAndProfessionButtons()
    {
        GameSession game = new GameSession();
        // Profession 1 is Blacksmith: a craft button shows and no mine button.
        string name = game.NewCharacter(profession: 1);
        string profile = game.Show();
        Assert.Contains("TextName [Text] = \"" + name + "\"", profile);
        Assert.Contains("TextLevel [Text] = \"1\"", profile);
        Assert.Contains("TextExp [Text] = \"0 - 100\"", profile);
        // Energy 50 of 100 with a countdown whose minutes the pattern allows as 02 or 03.
        Assert.Matches("TextEnergy \\[Text\\] = \"50 - 100 \\(0[23]:[0-5][0-9]\\)\"", profile);
        Assert.Contains("BtnCraft", profile);
        Assert.DoesNotContain("BtnMine", profile);
        game.Do("click \"Main Camera\" ClickStats");
        string stats = game.Show();
        Assert.Contains("\"Race: Human\"", stats);
        Assert.Contains("\"Profession: Blacksmith\"", stats);
        Assert.Contains("_textStrengthValue [Text] = \"8\"", stats);
    }

    [Fact]
    public void ALostConnectionIsShownAndLeavesTheScreensUsable()
    {
        GameSession game = new GameSession();
        string name = game.NewCharacter();
        // Opening the stats offline shows the connection message.
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click \"Main Camera\" ClickStats"));

        game.Do("wait 6");
        game.Do("click \"Main Camera\" ClickSkills");
        // Returning to the menu offline still shows the character's name.
        Assert.Contains("TextName [Text] = \"" + name + "\"", game.DoOffline("click \"Main Camera\" ClickMenu"));

        game.Do("wait 6");
        game.Do("click \"Main Camera\" ClickLogoff");
        // Opening character creation offline fails, and cancelling stays on the character list.
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click \"Main Camera\" ClickCreateNewCharacter"));
        game.Do("click \"Main Camera\" ClickCancel");
        Assert.Equal("CharacterSelectionScene", game.Scene);
    }

    [Fact]
    public void SwitchCharacterLogOffAndDelete()
    {
        GameSession game = new GameSession();
        string name = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickLogoff");
        Assert.Equal("CharacterSelectionScene", game.Scene);
        game.Do("click PanelCharacterChooserItemPrefab(Clone) Click");
        // The delete confirmation is hidden until the delete button is pressed.
        Assert.DoesNotContain("PanelConfirmDelete", game.Show());
        game.Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickDeleteCharacter");
        game.Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickConfirmYesDelete");
        Assert.Equal("CharacterSelectionScene", game.Scene);
        Assert.DoesNotContain(name, game.Show());
        game.Do("click \"Main Camera\" ClickLogoff");
        Assert.Equal("LoginScene", game.Scene);
    }

    [Fact]
    public void TutorialOpensOnTheFirstVisitAndAgainByItsButton()
    {
        GameSession game = new GameSession();
        game.NewCharacter();
        // The tutorial opens on the first selection; after it is closed, selecting again does not
        // reopen it, but its button does.
        Assert.Contains("\"Profile Tutorial\"", game.Show());
        game.Do("click PanelTutorialPrefab(Clone) ClickOk");
        Assert.DoesNotContain("PanelTutorialPrefab", game.Show());
        game.Do("click \"Main Camera\" ClickLogoff");
        game.Do("click PanelCharacterChooserItemPrefab(Clone) Click");
        game.Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickSelectCharacter");
        Assert.DoesNotContain("PanelTutorialPrefab", game.Show());
        game.Do("click \"Main Camera\" ClickTutorial");
        Assert.Contains("\"Profile Tutorial\"", game.Show());
    }
}
