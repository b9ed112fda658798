/*
 * Exercises the inventory tabs through GameSession commands and compares the dump with the
 * character's records in GameSession.Store. Every test starts from a fresh character opened in the
 * inventory, so the bag contents named in the class summary hold. Some tests set state directly on
 * the CharState, such as marking an item or card equipped, to build a case without extra clicks.
 * Panel counts are taken by splitting the dump on a marker and subtracting one, since n
 * occurrences split a string into n+1 pieces.
 */
using System.Linq;
using GameServer;
using Xunit;

/// <summary>The inventory (jobs 12-15) through InventoryScript and its panels. A new character carries Leather Cap,
/// Short Sword, Iron Helmet (level 10) and Bronze Helm in its bag, 5 each of three materials and the Goblin and Wolf cards.</summary>
public class InventoryTests
{
    private readonly GameSession game = new GameSession();

    /// <summary>
    /// Creates the character and enters the inventory, then finds its state by the name
    /// NewCharacter returned.
    /// </summary>
    private CharState NewCharacterInInventory()
    {
        string name = game.NewCharacter();
        game.Do("click \"Main Camera\" ClickInventory");
        return GameSession.Store.Characters.Find(c => c.Character.Name == name);
    }

    /// <summary>
    /// Find returns null when no item has that name, so callers that read Equiped on the result
    /// would throw.
    /// </summary>
    private static CharacterItemEquipmentObject Item(CharState me, string name)
    {
        return me.Equipment.Find(e => e.Name == name);
    }

    [Fact]
    public void TheFourTabsShowSlotsBagMaterialsAndCards()
    {
        NewCharacterInInventory();
        string equipped = game.Show();
        // The first view is the equipped tab. Each of the nine slot panels reads "Unequip" while
        // nothing is equipped, and the split-and-subtract counts them.
        Assert.Equal(9, equipped.Split("TextDescription [Text] = \"Unequip\"").Length - 1);
        Assert.Contains("TextQuantityGold [Text] = \"500\"", equipped);

        // A second ClickInventory switches from the equipped tab to the bag tab.
        game.Do("click \"Main Camera\" ClickInventory");
        string bag = game.Show();
        foreach (string item in new[] { "Leather Cap", "Short Sword", "Iron Helmet", "Bronze Helm" })
        {
            Assert.Contains("TextDescription [Text] = \"" + item + "\"", bag);
        }
        game.Do("click \"Main Camera\" ClickMaterials");
        Assert.Equal(3, game.Show().Split("Quantity [Text] = \"5\"").Length - 1);
        game.Do("click \"Main Camera\" ClickCards");
        string cards = game.Show();
        Assert.Contains("DescriptionCard [Text] = \"Goblin Card (x1)\"", cards);
        Assert.Contains("DescriptionCard [Text] = \"Wolf Card (x1)\"", cards);
        Assert.DoesNotContain("ImageIsEquipped", cards);
    }

    [Fact]
    public void ABagItemIsComparedWithTheEquippedItemOfItsType()
    {
        CharState me = NewCharacterInInventory();
        // The helm is equipped directly in the store so the bag's cap has an equipped item of its
        // type to compare with. The figures in parentheses are differences from that helm, for
        // example HP 10 ( - 5 ).
        Item(me, "Bronze Helm").Equiped = true;
        game.Do("click \"Main Camera\" ClickInventory");
        game.Do("click PanelInventoryItemPrefab(Clone)#1 ClickShowStatsItem");
        string cap = game.Show();
        Assert.Contains("TextNameEquip [Text] = \"Leather Cap\"", cap);
        Assert.Contains("TextHpValue [Text] = \"10 ( - 5 )\"", cap);
        Assert.Contains("TextArmorValue [Text] = \"2 ( - 1 )\"", cap);

        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickReturn");
        // The third bag panel is the Iron Helmet, and its stats panel shows the level it requires.
        game.Do("click PanelInventoryItemPrefab(Clone)#3 ClickShowStatsItem");
        string helmet = game.Show();
        Assert.Contains("TextHpValue [Text] = \"40 ( + 25 )\"", helmet);
        Assert.Contains("TextLevelRequired [Text] = \"Level required: 10\"", helmet);
    }

    [Fact]
    public void EquippingSwapsWithTheFormerItemAndUnequippingEmptiesTheSlot()
    {
        CharState me = NewCharacterInInventory();
        game.Do("click \"Main Camera\" ClickInventory");
        game.Do("click PanelInventoryItemPrefab(Clone)#1 ClickShowStatsItem");
        // Equipping the cap marks it equipped in the store and removes it from the bag list.
        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickEquip");
        Assert.True(Item(me, "Leather Cap").Equiped);
        Assert.DoesNotContain("\"Leather Cap\"", game.Show());

        // With the cap gone, the third bag panel is now the Bronze Helm. Equipping it puts the cap
        // back in the bag and leaves the helm as the single equipped item.
        game.Do("click PanelInventoryItemPrefab(Clone)#3 ClickShowStatsItem");
        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickEquip");
        string bag = game.Show();
        Assert.Contains("TextDescription [Text] = \"Leather Cap\"", bag);
        Assert.DoesNotContain("\"Bronze Helm\"", bag);
        Assert.Equal(new[] { "Bronze Helm" }, me.Equipment.Where(e => e.Equiped).Select(e => e.Name));

        // On the equipped tab, the helm's stats panel offers Unequip. Clicking it empties the
        // slot, so all nine placeholders return and nothing is equipped.
        game.Do("click \"Main Camera\" ClickEquipped");
        Assert.Contains("TextDescription [Text] = \"Bronze Helm\"", game.Show());
        game.Do("click PanelInventoryItemPrefab(Clone)#1 ClickShowStatsItem");
        Assert.Contains("ButtonEquip [Button, Text] = \"Unequip\"", game.Show());
        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickEquip");
        Assert.Equal(9, game.Show().Split("TextDescription [Text] = \"Unequip\"").Length - 1);
        Assert.DoesNotContain(me.Equipment, e => e.Equiped);
    }

    [Fact]
    public void ALostConnectionIsShownAndTheInventoryStaysUsable()
    {
        CharState me = NewCharacterInInventory();
        game.Do("click \"Main Camera\" ClickInventory");
        game.Do("click PanelInventoryItemPrefab(Clone)#1 ClickShowStatsItem");
        // The offline attempt shows the error. The same button then works once online and equips
        // the cap.
        Assert.Contains("\"Fail to connect server\"", game.DoOffline("click PanelStatsEquipmentPrefab(Clone) ClickEquip"));
        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickEquip");
        Assert.True(Item(me, "Leather Cap").Equiped);

        // Tab switches made offline leave the screen usable, and the materials tab loads its three
        // stacks of 5 when clicked online.
        game.DoOffline("click \"Main Camera\" ClickInventory");
        game.DoOffline("click \"Main Camera\" ClickMaterials");
        game.Do("click \"Main Camera\" ClickMaterials");
        Assert.Equal(3, game.Show().Split("Quantity [Text] = \"5\"").Length - 1);
    }

    [Fact]
    public void AnItemAboveTheCharactersLevelIsNotEquipped()
    {
        CharState me = NewCharacterInInventory();
        game.Do("click \"Main Camera\" ClickInventory");
        game.Do("click PanelInventoryItemPrefab(Clone)#3 ClickShowStatsItem");
        game.Do("click PanelStatsEquipmentPrefab(Clone) ClickEquip");
        string shown = game.Show();
        // The character is below level 10, so the stats panel stays open with the message and the
        // helmet stays unequipped.
        Assert.Contains("\"You need level 10 to equip this equipment!\"", shown);
        Assert.Contains("PanelStatsEquipmentPrefab(Clone)", shown);
        Assert.False(Item(me, "Iron Helmet").Equiped);
    }

    [Fact]
    public void ACardIsEquippedAloneAndUnequipped()
    {
        CharState me = NewCharacterInInventory();
        // The Goblin card is marked equipped in the store, so equipping the Wolf card (#2) must
        // leave it as the only equipped card.
        me.Cards[0].Equiped = true;
        game.Do("click \"Main Camera\" ClickCards");
        game.Do("click PanelInventoryCardItemPrefab(Clone)#2 Click");
        Assert.Contains("ButtonEquip [Button, Text] = \"Equip\"", game.Show());
        game.Do("click PanelInventoryStatsCardPrefab(Clone) ClickEquip");
        Assert.Equal(new[] { "Wolf Card" }, me.Cards.Where(c => c.Equiped).Select(c => c.ItemCardObject.ItemObject.Name));
        string cards = game.Show();
        Assert.DoesNotContain("PanelInventoryStatsCardPrefab(Clone)", cards);
        // The equipped marker follows the Wolf card's picture, and Skip(1) with Single shows the
        // marker occurs exactly once in the dump.
        Assert.Matches("Wolf Card \\(x1\\)\"\\s+ImageCard \\[Image\\] = picture \"Wolf Card\"\\s+ImageIsEquipped", cards);
        Assert.Single(cards.Split("ImageIsEquipped").Skip(1));

        // Opening the Wolf card again offers Unequip, and using it leaves no card equipped and no
        // marker on screen.
        game.Do("click PanelInventoryCardItemPrefab(Clone)#2 Click");
        Assert.Contains("ButtonEquip [Button, Text] = \"Unequip\"", game.Show());
        game.Do("click PanelInventoryStatsCardPrefab(Clone) ClickEquip");
        Assert.DoesNotContain(me.Cards, c => c.Equiped);
        Assert.DoesNotContain("ImageIsEquipped", game.Show());
    }
}
