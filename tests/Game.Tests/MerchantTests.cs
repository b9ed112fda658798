/*
 * Plays the merchant's stock and sell tabs through GameSession and checks gold, crystals and stock
 * against the character's records in GameSession.Store. Expected amounts are derived from the
 * stock entries, the items' Gold values and MerchantRoutes' constants rather than fixed prices.
 * They start from the 500 gold a new character holds.
 */
using GameServer;
using Xunit;

/// <summary>The merchant (jobs 29-32) through MerchantScript and its stock and stats panels.</summary>
public class MerchantTests
{
    private readonly GameSession game = new GameSession();

    private CharState NewCharacterAtMerchant()
    {
        string name = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickMerchant");
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    [Fact]
    public void BuyingFromTheStockTakesGoldAndSellingAnUnequippedItemGivesIt()
    {
        CharState me = NewCharacterAtMerchant();
        // Kept before buying, because the bought entry is removed from MerchantStock.
        CharacterItemEquipmentMerchantObject first = me.MerchantStock[0];
        int owned = me.Equipment.Count;
        string stock = game.Show();
        Assert.Equal(MerchantRoutes.StockSize, stock.Split("PanelEquipmentMerchantStockPrefab(Clone)").Length - 1);
        Assert.Contains("TextDescItem [Text] = \"" + first.Name + "\"", stock);
        Assert.Contains("TextQuantityGold [Text] = \"500\"", stock);

        game.Do("click PanelEquipmentMerchantStockPrefab(Clone)#1 ShowStats");
        Assert.Contains("ButtonBuySell [Button, Text] = \"Buy\"", game.Show());
        game.Do("click PanelStatsEquipmentMerchantPrefab(Clone) ClickBuySell");
        // Gold drops by the entry's price. With 500 gold and a price of 120, the label would read
        // 380.
        Assert.Contains("TextQuantityGold [Text] = \"" + (500 - first.Gold) + "\"", game.Show());
        Assert.Equal(owned + 1, me.Equipment.Count);
        // The bought item is appended, so it sits at the old count's index.
        Assert.Equal(first.Name, me.Equipment[owned].Name);
        Assert.DoesNotContain(me.MerchantStock, m => m.Id == first.Id);

        // The first owned item is the first panel on the sell tab. Selling it adds its Gold value
        // back and removes it from Equipment.
        CharacterItemEquipmentObject cap = me.Equipment[0];
        game.Do("click \"Main Camera\" ClickTabSell");
        game.Do("click PanelEquipmentMerchantStockPrefab(Clone)#1 ShowStats");
        Assert.Contains("ButtonBuySell [Button, Text] = \"Sell\"", game.Show());
        game.Do("click PanelStatsEquipmentMerchantPrefab(Clone) ClickBuySell");
        Assert.Contains("TextQuantityGold [Text] = \"" + (500 - first.Gold + cap.Gold) + "\"", game.Show());
        Assert.DoesNotContain(cap, me.Equipment);
    }

    [Fact]
    public void ANewStockCostsCrystalsAndShortCrystalsOrGoldAreRefused()
    {
        CharState me = NewCharacterAtMerchant();
        UserObject user = GameSession.Store.FindAccount(me.ServerId, me.UserId).User;
        int crystals = user.Crystal;
        var old = me.MerchantStock;
        game.Do("click \"Main Camera\" ClickNewStock");
        // A new stock replaces the list object, which NotSame checks by reference, and costs
        // NewStockCrystals.
        Assert.NotSame(old, me.MerchantStock);
        Assert.Contains("TextQuantityCrystal [Text] = \"" + (crystals - MerchantRoutes.NewStockCrystals) + "\"", game.Show());

        // One crystal short, the request is refused: the list object is the same and the full
        // stock is still shown.
        user.Crystal = MerchantRoutes.NewStockCrystals - 1;
        old = me.MerchantStock;
        game.Do("click \"Main Camera\" ClickNewStock");
        string refused = game.Show();
        Assert.Contains("\"You need " + MerchantRoutes.NewStockCrystals + " crystals for a new stock\"", refused);
        Assert.Same(old, me.MerchantStock);
        Assert.Equal(MerchantRoutes.StockSize, refused.Split("PanelEquipmentMerchantStockPrefab(Clone)").Length - 1);

        // Waits out the refusal message before the purchase check.
        game.Do("wait 5");
        // Gold is set one below the first entry's price, so the purchase is refused and neither
        // the stock size nor the gold changes.
        me.Character.Gold = old[0].Gold - 1;
        game.Do("click PanelEquipmentMerchantStockPrefab(Clone)#1 ShowStats");
        game.Do("click PanelStatsEquipmentMerchantPrefab(Clone) ClickBuySell");
        Assert.Contains("\"You do not have enough gold\"", game.Show());
        Assert.Equal(MerchantRoutes.StockSize, me.MerchantStock.Count);
        Assert.Equal(old[0].Gold - 1, me.Character.Gold);
    }
}
