using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One player at the game, as the Player joins it: the scene table, the engine stand-in and the stand-in
/// server (one for the whole test run, on a free loopback port; every test uses its own accounts).
/// Do(...) takes the Player's commands: "type InputFieldUsername bob", "click \"Main Camera\" ClickLogin".
/// </summary>
public sealed class GameSession
{
    private static Server server;
    private static int nameCount;
    public static string Url;

    public GameSession()
    {
        if (server == null)
        {
            Url = FreeLoopbackUrl();
            server = new Server(Catalogue.Load(Catalogue.DefaultPath));
            server.Start(Url);
            Player.Program.Configure(Url);
        }
        EngineHost.Reset();
        FactoryWebservice.Reset();
        FactoryWebservice.SetURL(Url);
        EngineHost.LoadScene("SplashScene");
        EngineHost.RunUntilIdle(5f);
    }

    public static Store Store { get { return server.Store; } }

    /// <summary>Runs one command with the game's server setting pointed at a loopback port where nothing listens,
    /// so its requests fail as on a lost connection; then points it back and returns what `show` prints. The
    /// loading animation must be gone.</summary>
    public string DoOffline(string command)
    {
        FactoryWebservice.Reset();
        FactoryWebservice.SetURL(FreeLoopbackUrl());
        Do(command);
        FactoryWebservice.Reset();
        FactoryWebservice.SetURL(Url);
        string shown = Show();
        Assert.DoesNotContain("PanelLoadingPrefab(Clone)", shown);
        return shown;
    }

    private static string FreeLoopbackUrl()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://127.0.0.1:" + port + "/";
    }

    public string Scene { get { return EngineHost.ActiveScene; } }

    /// <summary>Runs one Player command, then frames until idle; returns what the Player prints for it.</summary>
    public string Do(string command)
    {
        string result = Player.Program.Execute(command);
        Assert.DoesNotContain("> error", result);
        return result;
    }

    /// <summary>What `show` prints: the active objects with their texts.</summary>
    public string Show()
    {
        return Do("show");
    }

    /// <summary>A new name of letters only, unique in this test run.</summary>
    public static string NewName(string prefix)
    {
        string letters = string.Empty;
        for (int n = ++nameCount; n > 0; n /= 26)
        {
            letters = (char)('a' + n % 26) + letters;
        }
        return prefix + letters + (char)('a' + Random.Shared.Next(26)) + (char)('a' + Random.Shared.Next(26));
    }

    public void Register(string user, string password)
    {
        Do("click \"Main Camera\" ClickRegister");
        Do("type InputFieldUserName " + user);
        Do("type InputFieldPassword " + password);
        Do("type InputFieldConfirmPassword " + password);
        Do("type InputFieldEmail " + user + "@mail.com");
        Do("type InputFieldNickname " + user + "nick");
        Do("click \"Main Camera\" ClickRegisterUser");
    }

    public void Login(string user, string password)
    {
        Do("type InputFieldUsername " + user);
        Do("type InputFieldPassword " + password);
        Do("click \"Main Camera\" ClickLogin");
    }

    /// <summary>On the character list: creates a character; race, class and profession are the chooser rows
    /// (race 1 Human, 2 Elf, 3 Orc; class 1 Warrior, 2 Rogue, 3 Mage; profession 1 Blacksmith, 2 Adventurer, 3 Miner).</summary>
    public void CreateCharacter(string name, int race, int classe, int profession)
    {
        Do("click \"Main Camera\" ClickCreateNewCharacter");
        Do("click \"Main Camera\" ClickPanelRace");
        Do("click PanelRaceChooserItemPrefab(Clone)#" + race + " Click");
        Do("click \"Main Camera\" ClickPanelClass");
        Do("click PanelClassChooserItemPrefab(Clone)#" + classe + " Click");
        Do("click \"Main Camera\" ClickPanelProfession");
        Do("click PanelProfessionChooserItemPrefab(Clone)#" + profession + " Click");
        Do("click \"Main Camera\" ClickNext");
        Do("type InputFieldName " + name);
        Do("click \"Main Camera\" ClickCreate");
    }

    /// <summary>A new account with one new character (profession 1 Blacksmith, 2 Adventurer, 3 Miner), selected:
    /// the profile scene is open. Returns the character's name.</summary>
    public string NewCharacter(int profession = 2, int race = 1, int classe = 1)
    {
        string user = NewName("user");
        Register(user, "Secret123");
        Login(user, "Secret123");
        string name = NewName("Hero");
        CreateCharacter(name, race, classe, profession);
        Do("click PanelCharacterChooserItemPrefab(Clone) Click");
        Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickSelectCharacter");
        Assert.Equal("CharacterProfileScene", Scene);
        return name;
    }
}
