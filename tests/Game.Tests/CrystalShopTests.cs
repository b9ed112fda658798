/*
 * Buys crystals in the crystal shop and checks the account's Crystal count in the Store.
 * NewUserInShop makes a character, opens the shop and returns the account record whose count is
 * compared before and after.
 */
using GameServer;
using OnePF;
using Xunit;

/// <summary>The crystal shop (jobs 40-41) through CrystalShopScript and the billing stand-in.</summary>
public class CrystalShopTests
{
    private readonly GameSession game = new GameSession();

    private UserObject NewUserInShop()
    {
        string name = game.NewCharacter();
        CharState me = GameSession.Store.Characters.Find(c => c.Character.Name == name);
        game.Do("click \"Main Camera\" ClickCrystalShop");
        return GameSession.Store.FindAccount(me.ServerId, me.UserId).User;
    }

    [Fact]
    public void APaidPackAddsItsCrystals()
    {
        UserObject user = NewUserInShop();
        int crystals = user.Crystal;
        // Makes the billing library approve the next purchase, so the 135 pack adds 135 crystals.
        OpenIAB.PayNextPurchase();
        game.Do("click \"Main Camera\" ClickBuy135");
        Assert.Equal(crystals + 135, user.Crystal);
    }

    [Fact]
    public void APromotionalCodeGivesItsCrystalsOncePerAccount()
    {
        UserObject user = NewUserInShop();
        int crystals = user.Crystal;
        // With the code field empty, pressing send shows no message.
        game.Do("click \"Main Camera\" SendCodeClick");
        Assert.DoesNotContain("PanelMessagePrefab", game.Show());

        game.Do("type InputFieldCode WELCOME135");
        game.Do("click \"Main Camera\" SendCodeClick");
        string done = game.Show();
        Assert.Contains("[PanelMessagePrefabScript, Text] = \"Congratulations, you got 135 crystals!\"", done);
        // An accepted code clears the field.
        Assert.Contains("InputFieldCode [InputField] = \"\"", done);
        Assert.Equal(crystals + 135, user.Crystal);

        // Lets the success message close; using the same code again is refused and adds nothing.
        game.Do("wait 5");
        game.Do("type InputFieldCode WELCOME135");
        game.Do("click \"Main Camera\" SendCodeClick");
        Assert.Contains("[PanelMessagePrefabScript, Text] = \"You have already used this promotional code\"", game.Show());
        Assert.Equal(crystals + 135, user.Crystal);

        game.Do("click \"Main Camera\" ClickMenu");
        game.Do("click \"Main Camera\" ClickInventory");
        // The inventory shows the same total as the Store.
        Assert.Contains("TextQuantityCrystal [Text] = \"" + (crystals + 135) + "\"", game.Show());
    }
}
