// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public List<CharacterItemEquipmentMerchantObject> MerchantStock;
        public DateTime MerchantStockDay;
    }

    /// <summary>characterItemEquipmentMerchant/ and characterItemEquipment/sell: the merchant's stock, renewed daily or for crystals.</summary>
    public static class MerchantRoutes
    {
        public const int StockSize = 6;
        public const int NewStockCrystals = 10;
        private static readonly Random random = new Random();

        private static List<CharacterItemEquipmentMerchantObject> Stock(Request request, CharState character)
        {
            if (character.MerchantStock == null || character.MerchantStockDay != DateTime.UtcNow.Date)
            {
                character.MerchantStock = request.Catalogue.equipment.Where(e => !e.ItemEquipmentObject.BossDrop).OrderBy(e => random.Next()).Take(StockSize)
                    .Select(e => { CharacterItemEquipmentMerchantObject item = Store.Convert<CharacterItemEquipmentMerchantObject>(e); item.Id = request.Store.NewId(); return item; }).ToList();
                character.MerchantStockDay = DateTime.UtcNow.Date;
            }
            return character.MerchantStock;
        }

        [Route("characterItemEquipmentMerchant/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            return new RESULTWebserviceObject
            {
                CharacterItemEquipmentMerchantObjects = Stock(request, character),
                CharacterItemEquipmentObjects = character.Equipment.Where(e => e.Equiped).ToList(),
                Gold = character.Character.Gold,
                Crystal = request.Store.UserOf(character).Crystal
            };
        }

        [Route("characterItemEquipmentMerchant/buy")]
        public static object Buy(Request request)
        {
            CharState character = request.Character;
            CharacterItemEquipmentMerchantObject wanted = request.Post.CharacterItemEquipmentMerchantObject;
            CharacterItemEquipmentMerchantObject item = character == null || wanted == null ? null : Stock(request, character).Find(m => m.Id == wanted.Id);
            if (item == null)
            {
                return Store.Refuse("This item is no longer in the merchant's stock");
            }
            if (character.Character.Gold < item.Gold)
            {
                return Store.Refuse("You do not have enough gold");
            }
            character.Character.Gold -= item.Gold;
            character.MerchantStock.Remove(item);
            CharacterItemEquipmentObject bought = Store.Convert<CharacterItemEquipmentObject>(item);
            bought.Id = request.Store.NewId();
            character.Equipment.Add(bought);
            return new RESULTWebserviceObject { Gold = character.Character.Gold };
        }

        [Route("characterItemEquipmentMerchant/newStock")]
        public static object NewStock(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            UserObject user = request.Store.UserOf(character);
            if (user.Crystal < NewStockCrystals)
            {
                return Store.Refuse("You need " + NewStockCrystals + " crystals for a new stock");
            }
            user.Crystal -= NewStockCrystals;
            character.MerchantStock = null;
            return new RESULTWebserviceObject { CharacterItemEquipmentMerchantObjects = Stock(request, character), Crystal = user.Crystal };
        }

        [Route("characterItemEquipment/sell")]
        public static object Sell(Request request)
        {
            CharState character = request.Character;
            CharacterItemEquipmentObject item = request.PostedEquipment(character);
            if (item == null)
            {
                return Store.Refuse("Item not found");
            }
            if (item.Equiped)
            {
                return Store.Refuse("Unequip this item before selling it");
            }
            character.Equipment.Remove(item);
            character.Character.Gold += item.Gold;
            return new RESULTWebserviceObject { Gold = character.Character.Gold };
        }
    }
}
