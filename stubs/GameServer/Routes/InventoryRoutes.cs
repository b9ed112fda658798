// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>characterItemEquipment/, characterItemCard/, characterItemMaterial/: what a character owns and wears.
    /// One equipped item per equipment type; one equipped card, matched by its item id (cards have no id of their own).</summary>
    public static class InventoryRoutes
    {
        [Route("characterItemEquipment/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            return new RESULTWebserviceObject { CharacterItemEquipmentObjects = character.Equipment, Gold = character.Character.Gold };
        }

        /// <summary>The equipped items of the character in the path (the player's own, or another player's in PvP).</summary>
        [Route("characterItemEquipment/getEquipped")]
        public static object GetEquipped(Request request)
        {
            CharState character = request.Character;
            return character == null ? new List<CharacterItemEquipmentObject>() : character.Equipment.Where(e => e.Equiped).ToList();
        }

        /// <summary>Equips a carried item; the item of the same type worn before goes back to the bag.</summary>
        [Route("characterItemEquipment/equip")]
        public static object Equip(Request request)
        {
            CharState character = request.Character;
            CharacterItemEquipmentObject item = request.PostedEquipment(character);
            if (item == null)
            {
                return Store.Refuse("Item not found");
            }
            int type = item.ItemEquipmentObject.EquipmentTypeObject.Id;
            character.Equipment.ForEach(e => e.Equiped = e.Equiped && e.ItemEquipmentObject.EquipmentTypeObject.Id != type);
            item.Equiped = true;
            return new RESULTWebserviceObject();
        }

        [Route("characterItemEquipment/unequip")]
        public static object Unequip(Request request)
        {
            CharacterItemEquipmentObject item = request.PostedEquipment(request.Character);
            if (item == null || !item.Equiped)
            {
                return Store.Refuse("This item is not equipped");
            }
            item.Equiped = false;
            return new RESULTWebserviceObject();
        }

        [Route("characterItemCard/get")]
        public static object GetCards(Request request)
        {
            CharState character = request.Character;
            return character == null ? new List<CharacterItemCardObject>() : character.Cards;
        }

        /// <summary>The equipped card of the character in the path, or JSON null when none is.</summary>
        [Route("characterItemCard/getEquipped")]
        public static object GetEquippedCard(Request request)
        {
            CharState character = request.Character;
            return character == null ? null : character.Cards.Find(c => c.Equiped);
        }

        private static CharacterItemCardObject OwnedCard(Request request, CharState character)
        {
            CharacterItemCardObject posted = request.Post.CharacterItemCardObject;
            if (character == null || posted == null || posted.ItemCardObject == null || posted.ItemCardObject.ItemObject == null)
            {
                return null;
            }
            return character.Cards.Find(c => c.ItemCardObject.ItemObject.Id == posted.ItemCardObject.ItemObject.Id);
        }

        /// <summary>Equips a card; the card worn before is taken off.</summary>
        [Route("characterItemCard/equip")]
        public static object EquipCard(Request request)
        {
            CharState character = request.Character;
            CharacterItemCardObject card = OwnedCard(request, character);
            if (card == null)
            {
                return Store.Refuse("Card not found");
            }
            character.Cards.ForEach(c => c.Equiped = false);
            card.Equiped = true;
            return new RESULTWebserviceObject();
        }

        [Route("characterItemCard/unequip")]
        public static object UnequipCard(Request request)
        {
            CharacterItemCardObject card = OwnedCard(request, request.Character);
            if (card == null || !card.Equiped)
            {
                return Store.Refuse("This card is not equipped");
            }
            card.Equiped = false;
            return new RESULTWebserviceObject();
        }

        [Route("characterItemMaterial/get")]
        public static object GetMaterials(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            return new RESULTWebserviceObject { CharacterItemMaterialObjects = character.Materials, Gold = character.Character.Gold };
        }
    }
}
