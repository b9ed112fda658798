// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Store
    {
        /// <summary>"server/user/code" for each promotional code redeemed, and the store order ids already credited.</summary>
        public HashSet<string> RedeemedCodes = new HashSet<string>();
        public HashSet<string> CreditedOrders = new HashSet<string>();
    }

    /// <summary>userPurchase/: crystals from promotional codes (once per account) and from paid crystal packs.</summary>
    public static class PurchaseRoutes
    {
        [Route("userPurchase/promotionalCode")]
        public static object PromotionalCode(Request request)
        {
            POSTWebserviceObject post = request.Post;
            Account account = request.Store.FindAccount(post.ServerId, post.UserObject == null ? 0 : post.UserObject.Id);
            PromotionalCode code = request.Catalogue.promotionalCodes.Find(c => string.Equals(c.code, (post.PromotionalCodeId ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
            if (account == null || code == null)
            {
                return Store.Refuse("Invalid promotional code");
            }
            if (!request.Store.RedeemedCodes.Add(account.ServerId + "/" + account.User.Id + "/" + code.code))
            {
                return Store.Refuse("You have already used this promotional code");
            }
            account.User.Crystal += code.crystals;
            return new RESULTWebserviceObject { Crystal = account.User.Crystal };
        }

        /// <summary>Sent by the client only after the store reports the purchase paid; each order is credited once.</summary>
        [Route("userPurchase/purchaseCrystal")]
        public static object PurchaseCrystal(Request request)
        {
            UserPurchaseObject purchase = request.BodyAs<UserPurchaseObject>();
            Account account = request.Store.FindAccount(purchase.ServerId, purchase.UserId);
            CrystalPack pack = request.Catalogue.crystalPacks.Find(p => p.sku == purchase.ProductId);
            if (account == null || pack == null || string.IsNullOrEmpty(purchase.OrderId) || !request.Store.CreditedOrders.Add(purchase.OrderId))
            {
                return Store.Refuse("Invalid purchase");
            }
            account.User.Crystal += pack.crystals;
            return new RESULTWebserviceObject { Crystal = account.User.Crystal };
        }
    }
}
