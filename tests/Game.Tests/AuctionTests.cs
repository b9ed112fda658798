/*
 * Plays the auction end to end with typed and clicked commands through GameSession, then checks
 * both the printed scene and the server's Store. NewCharacterInAuction starts a fresh session with
 * a new account, so one test can act first as seller and then as buyer. PutToSell drives a sell
 * row's price dialog. Listings reads the Store back as short "Name xQuantity gold/crystal"
 * strings, so a whole set of listings is compared with one Assert.Equal. The asserted purses fit
 * new characters that start with 500 gold and 60 crystals.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>The auction (jobs 33-39) through AuctionScript, PanelShowListToBuyScript and their panels, with two accounts.
/// A new character's sell list starts with Leather Cap, Short Sword, ...; the Goblin card; Wood (5), ...</summary>
public class AuctionTests
{
    /// <summary>
    /// Replaced on each NewCharacterInAuction call, so once the buyer is made, every later command
    /// goes to the buyer's session.
    /// </summary>
    private GameSession game;
    /// <summary>
    /// Row #2 of the equipment sell list, the Short Sword, then the sell button on its stats panel;
    /// PutToSell splits the two clicks on ';'.
    /// </summary>
    private const string Sword = "PanelSellItemEquipmentPrefab(Clone)#2 Click;PanelSellStatsEquipmentPrefab(Clone) ClickSellItem";
    private const string Goblin = "PanelSellItemCardPrefab(Clone)#1 Click;PanelSellStatsCardPrefab(Clone) ClickSellCard";
    /// <summary>
    /// A material row opens the price dialog from one click, so PutToSell is also given a quantity
    /// for it.
    /// </summary>
    private const string Wood = "PanelSellItemMaterialPrefab(Clone)#1 Click";
    private const string Pay = "PanelBuyOptionToPayPrefab(Clone) ClickBuy";

    /// <summary>A new account and character in the auction: a seller on the sell tab, with the auction emptied of other
    /// tests' listings (the server is shared); a buyer on the buy tab.</summary>
    private CharState NewCharacterInAuction(bool seller = true)
    {
        game = new GameSession();
        if (seller)
        {
            // Cleared only for a seller, because a buyer made afterwards must still see the
            // listings the seller just put up.
            GameSession.Store.Listings.Clear();
        }
        string name = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickAuction");
        game.Do("click \"Main Camera\" " + (seller ? "ClickTabSell" : "ClickTabBuy"));
        // The Store's record of the new character, found by its unique name, so tests can read and
        // change its server-side state directly.
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    /// <summary>Opens a sell row's price dialog (clicks split by ';'), types what is given and presses Ok.</summary>
    private void PutToSell(string open, string gold, string crystal, string quantity = null)
    {
        foreach (string click in open.Split(';'))
        {
            game.Do("click " + click);
        }
        if (quantity != null)
        {
            // Typing fills the field, and the end-edit click then runs the dialog's handler for
            // it, before the prices are typed.
            game.Do("type InputFieldQuantityToSell " + quantity);
            game.Do("click PanelSellInfoValueItemPrefab(Clone) InputFieldQuantityToSellOnEndEdit");
        }
        game.Do("type InputFieldGoldValue " + gold);
        game.Do("type InputFieldCrystalValue " + crystal);
        game.Do("click PanelSellInfoValueItemPrefab(Clone) ClickOk");
    }

    private static string[] Listings(CharState seller)
    {
        // A listing's name comes from whichever of Equipment, Card or Material is set, checked in
        // that order; for example three Wood at 20 gold and no crystals reads "Wood x3 20/0".
        return GameSession.Store.Listings.Where(l => l.Seller == seller)
            .Select(l => (l.Equipment != null ? l.Equipment.Name : l.Card != null ? l.Card.ItemObject.Name : l.Material.ItemObject.Name) + " x" + l.Quantity + " " + l.Gold + "/" + l.Crystal).ToArray();
    }

    [Fact]
    public void TheSellTabStopsLoadingWhenItsListsFailToLoad()
    {
        game = new GameSession();
        game.NewCharacter();
        // Only opening the auction is offline, so the lists it loads fail; the tab click is back
        // online, and the check is that the failure left no loading panel and no sell rows.
        game.DoOffline("click \"Main Camera\" ClickAuction");
        game.Do("click \"Main Camera\" ClickTabSell");
        string sell = game.Show();
        Assert.DoesNotContain("PanelLoadingPrefab(Clone)", sell);
        Assert.DoesNotContain("PanelSellItem", sell);
        Assert.DoesNotContain("ButtonMySales", sell);
    }

    [Fact]
    public void AnItemIsNotPutOnAuctionWithoutAPrice()
    {
        CharState seller = NewCharacterInAuction();
        // A price of 0 gold and 0 crystals is refused with a message, and nothing reaches the
        // Store's listings.
        PutToSell(Sword, "0", "0");
        string refused = game.Show();
        Assert.Contains("[PanelMessagePrefabScript, Text] = \"Enter a price\"", refused);
        Assert.DoesNotContain("PanelQuantity", refused);
        Assert.Empty(Listings(seller));
    }

    [Fact]
    public void AnotherAccountBuysEachListingWithGoldOrCrystalsAndTheSellerIsPaid()
    {
        CharState seller = NewCharacterInAuction();
        PutToSell(Sword, "30", "5");
        PutToSell(Goblin, "0", "5");
        // Wood is stacked, so 3 of the 5 are listed and 2 stay on the sell tab, as the asserts
        // below check.
        PutToSell(Wood, "20", "0", "3");
        string sell = game.Show();
        Assert.DoesNotContain("\"Short Sword\"", sell);
        Assert.DoesNotContain("Goblin Card", sell);
        Assert.Contains("TextQuantity [Text] = \"Wood (2)\"", sell);
        Assert.Equal(new[] { "Short Sword x1 30/5", "Goblin Card x1 0/5", "Wood x3 20/0" }, Listings(seller));

        // A second account and session; the seller's listings stay, since only the seller path
        // clears the Store.
        CharState buyer = NewCharacterInAuction(false);
        game.Do("click \"Main Camera\" ClickItemsPrimaryWeapon");
        game.Do("click PanelBuyItemEquipmentPrefab(Clone) Click");
        game.Do("click PanelBuyItemEquipmentStatsPrefab(Clone) ClickBuy");
        // The sword has both a gold and a crystal price, so the buyer picks gold; 470 left is 500
        // less the 30 paid.
        game.Do("toggle TogglePayGold on");
        game.Do("click " + Pay);
        string gold = game.Show();
        Assert.Contains("TextQuantityGold [Text] = \"470\"", gold);
        Assert.DoesNotContain("PanelBuyItemEquipmentPrefab", gold);

        game.Do("click PanelShowListToBuy(Clone) ClickReturn");
        game.Do("click \"Main Camera\" ClickItemsCard");
        game.Do("click PanelBuyItemCardPrefab(Clone) Click");
        game.Do("click PanelBuyItemCardStatsPrefab(Clone) ClickBuy");
        // The card has only a crystal price, so the crystal toggle is already on; 55 left is 60
        // less the 5 paid.
        Assert.Contains("TogglePayCrystal [Toggle] = on", game.Show());
        game.Do("click " + Pay);
        Assert.Contains("TextQuantityCrystal [Text] = \"55\"", game.Show());

        game.Do("click PanelShowListToBuy(Clone) ClickReturn");
        game.Do("click \"Main Camera\" ClickMaterialWood");
        game.Do("click PanelBuyItemMaterialPrefab(Clone) Click");
        // Wood has only a gold price, so no toggle is set; 450 is 470 less 20 for the whole lot of
        // 3.
        game.Do("click " + Pay);
        Assert.Contains("TextQuantityGold [Text] = \"450\"", game.Show());
        Assert.Empty(Listings(seller));
        // Two swords: the one the buyer started with and the one bought.
        Assert.Equal(2, buyer.Equipment.Count(e => e.Name == "Short Sword"));
        Assert.Equal(2, buyer.Cards.Find(c => c.ItemCardObject.ItemObject.Id == 21).Quantity);
        Assert.Equal(8, buyer.Materials.Find(m => m.ItemMaterialObject.ItemObject.Id == 5).Quantity);

        // A fresh session logs back in as the seller, to see the payments from the seller's side.
        game = new GameSession();
        game.Login(GameSession.Store.FindAccount(seller.ServerId, seller.UserId).User.Username, "Secret123");
        game.Do("click PanelCharacterChooserItemPrefab(Clone) Click");
        game.Do("click PanelSelectCharacterOptionsPrefab(Clone) ClickSelectCharacter");
        game.Do("click \"Main Camera\" ClickAuction");
        game.Do("click \"Main Camera\" ClickItemsHead");
        string paid = game.Show();
        // 550 is 500 plus 30 for the sword and 20 for the Wood; 65 is 60 plus 5 for the card.
        Assert.Contains("TextQuantityGold [Text] = \"550\"", paid);
        Assert.Contains("TextQuantityCrystal [Text] = \"65\"", paid);
    }

    [Fact]
    public void ABuyerShortOfGoldIsRefused()
    {
        CharState seller = NewCharacterInAuction();
        PutToSell(Sword, "30", "0");

        CharState buyer = NewCharacterInAuction(false);
        // Set straight in the Store, one gold below the 30-gold price.
        buyer.Character.Gold = 29;
        game.Do("click \"Main Camera\" ClickItemsPrimaryWeapon");
        game.Do("click PanelBuyItemEquipmentPrefab(Clone) Click");
        game.Do("click PanelBuyItemEquipmentStatsPrefab(Clone) ClickBuy");
        game.Do("click " + Pay);
        Assert.Contains("[PanelMessagePrefabScript, Text] = \"You do not have enough gold\"", game.Show());
        // The refused purchase leaves the listing in place and the buyer's gold untouched.
        Assert.Equal(new[] { "Short Sword x1 30/0" }, Listings(seller));
        Assert.Equal(29, buyer.Character.Gold);
    }

    [Fact]
    public void WithdrawingAListingReturnsTheItem()
    {
        CharState seller = NewCharacterInAuction();
        PutToSell(Wood, "20", "0", "3");
        game.Do("click \"Main Camera\" ClickMySales");
        Assert.Contains("TextQuantity [Text] = \"Wood (3)\"", game.Show());
        game.Do("click PanelItemMaterialOnSalePrefab(Clone) Click");
        game.Do("click PanelItemsOnSalePrefab(Clone) ClickCancelItems");

        string sell = game.Show();
        // Withdrawing returns all 3, so the sell tab shows the full 5 again, and with no listings
        // left the My Sales button is gone.
        Assert.Contains("TextQuantity [Text] = \"Wood (5)\"", sell);
        Assert.DoesNotContain("PanelItemsOnSalePrefab", sell);
        Assert.DoesNotContain("ButtonMySales", sell);
        Assert.Empty(Listings(seller));
    }

    /// <summary>After a withdrawal nothing is ticked, so pressing withdraw again sends nothing: with the server
    /// down, no failure shows.</summary>
    [Fact]
    public void AWithdrawnListingIsNotSentAgain()
    {
        CharState seller = NewCharacterInAuction();
        PutToSell(Wood, "10", "0", "1");
        // Two one-Wood listings at 10 and 20 gold; row #1 on My Sales is the 10-gold one, as the
        // next assert shows.
        PutToSell(Wood, "20", "0", "1");
        game.Do("click \"Main Camera\" ClickMySales");
        game.Do("click PanelItemMaterialOnSalePrefab(Clone)#1 Click");
        game.Do("click PanelItemsOnSalePrefab(Clone) ClickCancelItems");
        Assert.Equal(new[] { "Wood x1 20/0" }, Listings(seller));

        // Pressed again offline with nothing ticked: any request would fail and show the
        // connection message, so its absence shows that nothing is sent.
        Assert.DoesNotContain("Fail to connect server", game.DoOffline("click PanelItemsOnSalePrefab(Clone) ClickCancelItems"));

        // Row #1 is now the 20-gold listing; withdrawing it brings all 5 Wood back.
        game.Do("click PanelItemMaterialOnSalePrefab(Clone)#1 Click");
        game.Do("click PanelItemsOnSalePrefab(Clone) ClickCancelItems");
        Assert.Contains("TextQuantity [Text] = \"Wood (5)\"", game.Show());
        Assert.Empty(Listings(seller));
    }
}
