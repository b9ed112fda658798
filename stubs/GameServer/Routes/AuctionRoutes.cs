// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>One auction listing: an equipment item, one card or a stack of materials, out of the seller's inventory.</summary>
    public class Listing
    {
        public int Id;
        public CharState Seller;
        public int Gold;
        public int Crystal;
        public CharacterItemEquipmentObject Equipment;
        public ItemCardObject Card;
        public ItemMaterialObject Material;
        public int Quantity;

        public CharacterItemEquipmentAuctionObject EquipmentView()
        {
            CharacterItemEquipmentAuctionObject view = Store.Convert<CharacterItemEquipmentAuctionObject>(Equipment);
            if (Equipment.CharacterItemEquipmentRefineObject != null)
            {
                view.CharacterItemEquipmentAuctionRefineObject = Store.Convert<CharacterItemEquipmentAuctionRefineObject>(Equipment.CharacterItemEquipmentRefineObject);
            }
            view.Id = Id;
            view.UserId = Seller.UserId;
            view.CharacterId = Seller.Id;
            view.GoldAuction = Gold;
            view.CrystalAuction = Crystal;
            return view;
        }

        public CharacterItemCardAuctionObject CardView()
        {
            return new CharacterItemCardAuctionObject { Id = Id, ItemCardObject = Card, Quantity = Quantity, GoldAuction = Gold, CrystalAuction = Crystal, UserId = Seller.UserId, CharacterId = Seller.Id };
        }

        public CharacterItemMaterialAuctionObject MaterialView()
        {
            return new CharacterItemMaterialAuctionObject { Id = Id, ItemMaterialObject = Material, Quantity = Quantity, GoldAuction = Gold, CrystalAuction = Crystal, UserId = Seller.UserId, CharacterId = Seller.Id };
        }

        /// <summary>Hands the listed item to a character's inventory.</summary>
        public void GiveTo(CharState character)
        {
            if (Equipment != null)
            {
                character.Equipment.Add(Equipment);
            }
            else if (Card != null)
            {
                character.AddCard(Card, Quantity);
            }
            else
            {
                character.AddMaterial(Material, Quantity);
            }
        }
    }

    public partial class Store
    {
        public List<Listing> Listings = new List<Listing>();
    }

    /// <summary>characterItemEquipmentAuction/, characterItemCardAuction/, characterItemMaterialAuction/ and characterGeneralAuction/cancel.</summary>
    public static class AuctionRoutes
    {
        private static List<T> Mine<T>(Request request, CharState character, System.Func<Listing, bool> kind, System.Func<Listing, T> view)
        {
            List<T> list = request.Store.Listings.Where(l => l.Seller == character && kind(l)).Select(view).ToList();
            return list.Count == 0 ? null : list;
        }

        /// <summary>The character's own items and listings, all six lists (a kind with no listing gets null).</summary>
        private static RESULTWebserviceObject Own(Request request, CharState character)
        {
            return new RESULTWebserviceObject
            {
                CharacterItemEquipmentObjects = character.Equipment.Where(e => !e.Equiped).ToList(),
                CharacterItemCardObjects = character.Cards,
                CharacterItemMaterialObjects = character.Materials,
                CharacterItemEquipmentAuctionObjects = Mine(request, character, l => l.Equipment != null, l => l.EquipmentView()),
                CharacterItemCardAuctionObjects = Mine(request, character, l => l.Card != null, l => l.CardView()),
                CharacterItemMaterialAuctionObjects = Mine(request, character, l => l.Material != null, l => l.MaterialView())
            };
        }

        private static bool Own(Listing listing, CharState character)
        {
            return listing.Seller.ServerId == character.ServerId && listing.Seller.UserId == character.UserId;
        }

        /// <summary>Other accounts' listings on this server that match (the tutorial: a player's own items are not shown to him).</summary>
        private static RESULTWebserviceObject ToBuy(Request request, System.Func<Listing, bool> match)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            List<Listing> listings = request.Store.Listings.Where(l => l.Seller.ServerId == character.ServerId && !Own(l, character) && match(l)).ToList();
            return new RESULTWebserviceObject
            {
                CharacterItemEquipmentObjects = character.Equipment.Where(e => e.Equiped).ToList(),
                CharacterItemEquipmentAuctionObjects = listings.Where(l => l.Equipment != null).Select(l => l.EquipmentView()).ToList(),
                CharacterItemCardAuctionObjects = listings.Where(l => l.Card != null).Select(l => l.CardView()).ToList(),
                CharacterItemMaterialAuctionObjects = listings.Where(l => l.Material != null).Select(l => l.MaterialView()).ToList(),
                Gold = character.Character.Gold,
                Crystal = request.Store.UserOf(character).Crystal
            };
        }

        /// <summary>Lists an item at the prices posted, once `take` has taken it out of the seller's inventory.</summary>
        private static object Put(Request request, Listing listing, System.Func<CharState, bool> take, string refusal)
        {
            CharState character = request.Character;
            POSTWebserviceObject post = request.Post;
            if (post.Gold < 0 || post.Crystal < 0 || post.Gold + post.Crystal <= 0)
            {
                return Store.Refuse("Enter a price");
            }
            if (character == null || !take(character))
            {
                return Store.Refuse(refusal);
            }
            listing.Id = request.Store.NewId();
            listing.Seller = character;
            listing.Gold = post.Gold;
            listing.Crystal = post.Crystal;
            request.Store.Listings.Add(listing);
            return Own(request, character);
        }

        /// <summary>Moves the price from the buyer to the seller and the item to the buyer; replies with the buyer's balances and items.</summary>
        [Route("characterItemEquipmentAuction/buy")]
        [Route("characterItemCardAuction/buy")]
        [Route("characterItemMaterialAuction/buy")]
        public static object Buy(Request request)
        {
            CharState buyer = request.Character;
            POSTWebserviceObject post = request.Post;
            int listingId = post.CharacterItemEquipmentAuctionObject?.Id ?? post.CharacterItemCardAuctionObject?.Id ?? post.CharacterItemMaterialAuctionObject?.Id ?? 0;
            Listing listing = request.Store.Listings.Find(l => l.Id == listingId);
            if (buyer == null || listing == null)
            {
                return Store.Refuse("This item is no longer on sale");
            }
            bool withGold = post.BuyWithGold;
            int price = withGold ? listing.Gold : listing.Crystal;
            UserObject buyerUser = request.Store.UserOf(buyer);
            if (price <= 0)
            {
                return Store.Refuse(withGold ? "This item is not sold for gold" : "This item is not sold for crystals");
            }
            if (withGold ? buyer.Character.Gold < price : buyerUser.Crystal < price)
            {
                return Store.Refuse(withGold ? "You do not have enough gold" : "You do not have enough crystals");
            }
            if (withGold)
            {
                buyer.Character.Gold -= price;
                listing.Seller.Character.Gold += price;
            }
            else
            {
                buyerUser.Crystal -= price;
                request.Store.UserOf(listing.Seller).Crystal += price;
            }
            request.Store.Listings.Remove(listing);
            listing.GiveTo(buyer);
            listing.Seller.Receive(MessageKind.Auction, buyer, "Item sold", "Sold for " + price + (withGold ? " gold" : " crystals"));
            RESULTWebserviceObject result = Own(request, buyer);
            result.Gold = buyer.Character.Gold;
            result.Crystal = buyerUser.Crystal;
            return result;
        }

        [Route("characterItemEquipmentAuction/get")]
        [Route("characterItemCardAuction/get")]
        [Route("characterItemMaterialAuction/get")]
        public static object Get(Request request)
        {
            return request.Character == null ? Store.Refuse("Character not found") : Own(request, request.Character);
        }

        [Route("characterItemEquipmentAuction/getToBuy")]
        public static object GetEquipmentToBuy(Request request)
        {
            int type = request.Int(3), rarity = request.Int(4);
            return ToBuy(request, l => l.Equipment != null && l.Equipment.ItemEquipmentObject.EquipmentTypeObject.Id == type && l.Equipment.EquipmentRarityObject.Id == rarity);
        }

        [Route("characterItemCardAuction/getToBuy")]
        public static object GetCardsToBuy(Request request)
        {
            bool boss = request.Int(3) == (int)GameObjectUtil.ID_TYPE_CARD.BOOS;
            return ToBuy(request, l => l.Card != null && request.Catalogue.bossCardIds.Contains(l.Card.ItemObject.Id) == boss);
        }

        [Route("characterItemMaterialAuction/getToBuy")]
        public static object GetMaterialsToBuy(Request request)
        {
            int material = request.Int(3);
            return ToBuy(request, l => l.Material != null && l.Material.ItemObject.Id == material);
        }

        [Route("characterItemEquipmentAuction/putToSell")]
        public static object PutEquipment(Request request)
        {
            CharacterItemEquipmentObject item = request.PostedEquipment(request.Character);
            return Put(request, new Listing { Equipment = item, Quantity = 1 }, c => item != null && !item.Equiped && c.Equipment.Remove(item), "This item can not be sold");
        }

        [Route("characterItemCardAuction/putToSell")]
        public static object PutCard(Request request)
        {
            CharacterItemCardObject posted = request.Post.CharacterItemCardObject;
            ItemCardObject card = posted == null || posted.ItemCardObject == null ? null : request.Catalogue.Card(posted.ItemCardObject.ItemObject.Id);
            return Put(request, new Listing { Card = card == null ? null : Store.Copy(card), Quantity = 1 }, c => card != null && c.TakeCard(card.ItemObject.Id, 1), "This card can not be sold");
        }

        [Route("characterItemMaterialAuction/putToSell")]
        public static object PutMaterial(Request request)
        {
            CharacterItemMaterialObject posted = request.Post.CharacterItemMaterialObject;
            ItemMaterialObject material = posted == null || posted.ItemMaterialObject == null ? null : request.Catalogue.Material(posted.ItemMaterialObject.ItemObject.Id);
            int quantity = request.Post.Quantity;
            return Put(request, new Listing { Material = material == null ? null : Store.Copy(material), Quantity = quantity }, c => material != null && c.TakeMaterial(material.ItemObject.Id, quantity), "You do not have that amount");
        }

        /// <summary>Withdraws the character's own listings named in the three lists (others are skipped) and returns the items.</summary>
        [Route("characterGeneralAuction/cancel")]
        public static object Cancel(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            POSTWebserviceObject post = request.Post;
            IEnumerable<int> ids = (post.CharacterItemEquipmentAuctionObjects ?? new List<CharacterItemEquipmentAuctionObject>()).Select(l => l.Id)
                .Concat((post.CharacterItemCardAuctionObjects ?? new List<CharacterItemCardAuctionObject>()).Select(l => l.Id))
                .Concat((post.CharacterItemMaterialAuctionObjects ?? new List<CharacterItemMaterialAuctionObject>()).Select(l => l.Id));
            foreach (Listing listing in request.Store.Listings.Where(l => l.Seller == character && ids.Contains(l.Id)).ToList())
            {
                request.Store.Listings.Remove(listing);
                listing.GiveTo(character);
            }
            return Own(request, character);
        }
    }
}
