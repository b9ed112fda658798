// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        /// <summary>Character ids of the favourite blacksmiths, in the order they were added.</summary>
        public List<int> FavoriteBlacksmiths = new List<int>();

        public bool IsBlacksmith { get { return Profession.ProfessionObject.IsBlacksmith(); } }
    }

    /// <summary>characterProfession/ getBlacksmiths, getForRefine, setCraftCost, setRefineCost, craft, refine, and
    /// characterFavoriteBlacksmith/: blacksmiths work for themselves or, for their price, for players of other accounts.
    /// The customer (the target, who owns the materials or the item) pays the energy and the price; the blacksmith gains the
    /// profession experience and the price.</summary>
    public static class BlacksmithRoutes
    {
        public const int CraftEnergy = 7;
        public const int RefineEnergy = 10;
        public const int MaxCraftPower = 10000;
        private static readonly int[] RarityPower = { 0, 100, 500, 1500, 4000, 8000 };

        /// <summary>The server's blacksmiths, best first, each with its rank.</summary>
        private static List<CharState> Blacksmiths(Request request, int serverId)
        {
            List<CharState> all = request.Store.Characters.Where(c => c.ServerId == serverId && c.IsBlacksmith)
                .OrderByDescending(c => c.Profession.Level).ThenByDescending(c => c.Profession.ExpMin).ToList();
            for (int i = 0; i < all.Count; i++)
            {
                all[i].Profession.Rank = i + 1;
            }
            return all;
        }

        /// <summary>The blacksmiths of other accounts that are not favourites yet, and the favourites.</summary>
        private static RESULTWebserviceObject Lists(Request request, CharState state)
        {
            List<CharState> all = Blacksmiths(request, state.ServerId);
            return new RESULTWebserviceObject
            {
                CharacterProfessionObjects = all.Where(c => c.UserId != state.UserId && !state.FavoriteBlacksmiths.Contains(c.Id)).Select(c => c.Profession).ToList(),
                CharacterProfessionObjectsFavoriteBlacksmith = state.FavoriteBlacksmiths.Select(id => all.Find(c => c.Id == id)).Where(c => c != null).Select(c => c.Profession).ToList()
            };
        }

        /// <summary>Every item with a refine state (level 0 until refined): the refine screens read its level.</summary>
        private static List<CharacterItemEquipmentObject> Refinable(CharState state)
        {
            foreach (CharacterItemEquipmentObject item in state.Equipment.Where(e => e.CharacterItemEquipmentRefineObject == null))
            {
                item.CharacterItemEquipmentRefineObject = new CharacterItemEquipmentRefineObject();
            }
            return state.Equipment;
        }

        private static float Round(float value)
        {
            return (float)Math.Round(value);
        }

        [Route("characterProfession/getBlacksmiths")]
        public static object GetBlacksmiths(Request request)
        {
            CharState state = request.Character;
            return state == null ? Store.Refuse("Character not found") : Lists(request, state);
        }

        [Route("characterProfession/getForRefine")]
        public static object GetForRefine(Request request)
        {
            CharState state = request.Character;
            if (state == null)
            {
                return Store.Refuse("Character not found");
            }
            return new RESULTWebserviceObject { CharacterItemEquipmentObjects = Refinable(state), CharacterProfessionObject = state.Profession, Gold = state.Character.Gold };
        }

        [Route("characterProfession/setCraftCost")]
        public static object SetCraftCost(Request request)
        {
            return SetCost(request, p => p.CraftCost = request.Post.Gold);
        }

        [Route("characterProfession/setRefineCost")]
        public static object SetRefineCost(Request request)
        {
            return SetCost(request, p => p.RefineCost = request.Post.Gold);
        }

        /// <summary>Sets one of the blacksmith's prices for work for others.</summary>
        private static object SetCost(Request request, Action<CharacterProfessionObject> set)
        {
            CharState state = request.Character;
            if (state == null || !state.IsBlacksmith || request.Post.Gold <= 0)
            {
                return Store.Refuse("Only a blacksmith sets a price, above 0");
            }
            set(state.Profession);
            return new RESULTWebserviceObject();
        }

        /// <summary>Pays the energy and, for another account's blacksmith, the price, which the blacksmith is told of; null when done, else why not.</summary>
        private static string Pay(CharState smith, CharState customer, int price, int energy)
        {
            price = customer == smith ? 0 : price;
            if (customer.Character.Gold < price)
            {
                return "You do not have enough gold";
            }
            if (!customer.SpendEnergy(energy))
            {
                return "Insufficient energy!";
            }
            customer.Character.Gold -= price;
            smith.Character.Gold += price;
            if (customer != smith)
            {
                smith.Receive(MessageKind.Blacksmith, customer, "Hired", "Hired for " + price + " gold");
            }
            return null;
        }

        /// <summary>Spends the materials sent; the item, a random catalogue piece, gets stats × (1 + power × (10 + level) / 1000),
        /// a rarity by the power, and the blacksmith's name.</summary>
        [Route("characterProfession/craft")]
        public static object Craft(Request request)
        {
            CharState smith = request.Character, customer = request.Target;
            int gold = customer == null ? 0 : customer.Character.Gold;
            if (smith == null || customer == null || !smith.IsBlacksmith || (smith != customer && smith.UserId == customer.UserId))
            {
                return ProfessionRoutes.Fail("Blacksmith not found", gold);
            }
            Dictionary<int, int> wanted = (request.Post.CharacterItemMaterialObjects ?? new List<CharacterItemMaterialObject>())
                .Where(m => m.Quantity > 0 && m.ItemMaterialObject != null && m.ItemMaterialObject.ItemObject != null)
                .GroupBy(m => m.ItemMaterialObject.ItemObject.Id).ToDictionary(g => g.Key, g => g.Sum(m => m.Quantity));
            int power = wanted.Sum(w => request.Catalogue.Material(w.Key) == null ? 0 : request.Catalogue.Material(w.Key).CraftPower * w.Value);
            if (power <= 0 || power > MaxCraftPower)
            {
                return ProfessionRoutes.Fail("The craft power must be between 1 and " + MaxCraftPower, gold);
            }
            if (wanted.Any(w => customer.Materials.Sum(m => m.ItemMaterialObject.ItemObject.Id == w.Key ? m.Quantity : 0) < w.Value))
            {
                return ProfessionRoutes.Fail("You do not have these materials", gold);
            }
            string refused = Pay(smith, customer, smith.Profession.CraftCost, CraftEnergy);
            if (refused != null)
            {
                return ProfessionRoutes.Fail(refused, gold);
            }
            foreach (KeyValuePair<int, int> w in wanted)
            {
                customer.TakeMaterial(w.Key, w.Value);
            }

            int level = smith.Profession.Level;
            List<CharacterItemEquipmentObject> pool = request.Catalogue.equipment.Where(e => !e.ItemEquipmentObject.BossDrop).ToList();
            CharacterItemEquipmentObject item = request.Store.NewEquipment(pool[ProfessionRoutes.Random.Next(pool.Count)]);
            float factor = 1 + power * (10 + level) / 1000f;
            item.Strength = Round(item.Strength * factor);
            item.Agility = Round(item.Agility * factor);
            item.Intelligence = Round(item.Intelligence * factor);
            item.Hp = Round(item.Hp * factor);
            item.Dmg = Round(item.Dmg * factor);
            item.Armor = Round(item.Armor * factor);
            item.MagicArmor = Round(item.MagicArmor * factor);
            item.EvadeChance = Round(item.EvadeChance * factor);
            item.CriticalChance = Round(item.CriticalChance * factor);
            item.BlockChance = Round(item.BlockChance * factor);
            item.Gold = (int)(item.Gold * factor);
            item.Name = smith.Character.Name + "'s " + item.Name;
            item.EquipmentRarityObject = new EquipmentRarityObject { Id = RarityPower.Count(p => power >= p) };
            customer.Equipment.Add(item);
            int exp = 10 + power / 10;
            smith.GainProfessionExp(exp);
            return new POSTWebserviceObject { CharacterItemEquipmentObject = item, Exp = exp, Gold = customer.Character.Gold };
        }

        /// <summary>Succeeds with GameObjectUtil.getRefineChance(blacksmith's level, item's refine level) percent; a success raises
        /// the refine level and each stat of the seven by (10 + level)% of its base, at least 1. The item keeps base + bonus in its
        /// stats and the bonus in its refine state; the answer shows the base and the bonus.</summary>
        [Route("characterProfession/refine")]
        public static object Refine(Request request)
        {
            CharState smith = request.Character, customer = request.Target;
            CharacterItemEquipmentObject item = request.PostedEquipment(customer);
            int gold = customer == null ? 0 : customer.Character.Gold;
            if (smith == null || item == null || !smith.IsBlacksmith || (smith != customer && smith.UserId == customer.UserId))
            {
                return ProfessionRoutes.Fail("Blacksmith or item not found", gold);
            }
            string refused = Pay(smith, customer, smith.Profession.RefineCost, RefineEnergy);
            if (refused != null)
            {
                return ProfessionRoutes.Fail(refused, gold);
            }
            Refinable(customer);
            CharacterItemEquipmentRefineObject bonus = item.CharacterItemEquipmentRefineObject;
            int level = smith.Profession.Level;
            bool success = ProfessionRoutes.Random.NextDouble() * 100 < GameObjectUtil.getRefineChance(level, bonus.Level);
            smith.GainProfessionExp(success ? 20 : 5);
            POSTWebserviceObject result = new POSTWebserviceObject { Success = success, Gold = customer.Character.Gold, CharacterProfessionObject = smith.Profession };
            if (success)
            {
                CharacterItemEquipmentObject shown = Store.Copy(item);
                shown.Strength -= bonus.Strength;
                shown.Agility -= bonus.Agility;
                shown.Intelligence -= bonus.Intelligence;
                shown.Hp -= bonus.Hp;
                shown.Dmg -= bonus.Dmg;
                shown.Armor -= bonus.Armor;
                shown.MagicArmor -= bonus.MagicArmor;
                Func<float, float> gain = stat => stat > 0 ? Math.Max(1, Round(stat * (10 + level) / 100f)) : 0;
                bonus.Level++;
                bonus.Strength = Round(bonus.Strength + gain(shown.Strength));
                bonus.Agility = Round(bonus.Agility + gain(shown.Agility));
                bonus.Intelligence = Round(bonus.Intelligence + gain(shown.Intelligence));
                bonus.Hp = Round(bonus.Hp + gain(shown.Hp));
                bonus.Dmg = Round(bonus.Dmg + gain(shown.Dmg));
                bonus.Armor = Round(bonus.Armor + gain(shown.Armor));
                bonus.MagicArmor = Round(bonus.MagicArmor + gain(shown.MagicArmor));
                item.Strength = Round(shown.Strength + bonus.Strength);
                item.Agility = Round(shown.Agility + bonus.Agility);
                item.Intelligence = Round(shown.Intelligence + bonus.Intelligence);
                item.Hp = Round(shown.Hp + bonus.Hp);
                item.Dmg = Round(shown.Dmg + bonus.Dmg);
                item.Armor = Round(shown.Armor + bonus.Armor);
                item.MagicArmor = Round(shown.MagicArmor + bonus.MagicArmor);
                shown.CharacterItemEquipmentRefineObject = bonus;
                result.CharacterItemEquipmentObject = shown;
                result.CharacterItemEquipmentRefineObject = bonus;
                result.CharacterItemEquipmentObjects = customer.Equipment;
            }
            return result;
        }

        [Route("characterFavoriteBlacksmith/addFavorite")]
        public static object AddFavorite(Request request)
        {
            return Favorite(request, request.Target, false);
        }

        [Route("characterFavoriteBlacksmith/addFavoriteByName")]
        public static object AddFavoriteByName(Request request)
        {
            CharacterObject target = request.Post.TargetCharacterObject;
            return Favorite(request, target == null ? null : request.Store.FindCharacterByName(request.Post.ServerId, target.Name), true);
        }

        /// <summary>Adds a blacksmith of another account; by name, the answer carries both lists for the client to rebuild.</summary>
        private static object Favorite(Request request, CharState target, bool lists)
        {
            CharState state = request.Character;
            if (state == null || target == null || !target.IsBlacksmith || target.UserId == state.UserId)
            {
                return Store.Refuse("Blacksmith not found");
            }
            if (state.FavoriteBlacksmiths.Contains(target.Id))
            {
                return Store.Refuse(target.Character.Name + " is already a favourite");
            }
            state.FavoriteBlacksmiths.Add(target.Id);
            return lists ? Lists(request, state) : new RESULTWebserviceObject();
        }

        [Route("characterFavoriteBlacksmith/removeFavorite")]
        public static object RemoveFavorite(Request request)
        {
            CharState state = request.Character;
            CharacterObject target = request.Post.TargetCharacterObject;
            if (state == null || target == null || !state.FavoriteBlacksmiths.Remove(target.Id))
            {
                return Store.Refuse("This blacksmith is not a favourite");
            }
            return new RESULTWebserviceObject();
        }
    }
}
