// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;

namespace GameServer
{
    /// <summary>character/ tavern routes: beer for gold and wine for crystals give energy back; crystals buy a skill reset.</summary>
    public static class TavernRoutes
    {
        public const int BeerGoldPerLevel = 120;
        public const int BeerEnergy = 30;
        public const int WineCrystals = 12;
        public const int ResetSkillCrystals = 50;

        /// <summary>The balances the tavern shows: gold on the character, crystals of the account at the top.</summary>
        private static RESULTWebserviceObject Balances(CharState character, UserObject user)
        {
            return new RESULTWebserviceObject { CharacterObject = character.Character, Gold = character.Character.Gold, Crystal = user.Crystal, SkillPoint = character.SkillPoints };
        }

        private static void GiveEnergy(CharState character, int energy)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            character.RecoverEnergy(now);
            character.Character.EnergyMin = Math.Min(CharState.FullEnergy, character.Character.EnergyMin + energy);
            character.RecoverEnergy(now);
        }

        [Route("character/getTavernInformation")]
        public static object GetTavernInformation(Request request)
        {
            CharState character = request.Character;
            return character == null ? Store.Refuse("Character not found") : Balances(character, request.Store.UserOf(character));
        }

        [Route("character/buyBeer")]
        public static object BuyBeer(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            int price = character.Character.Level * BeerGoldPerLevel;
            if (character.Character.Gold < price)
            {
                return Store.Refuse("You do not have enough gold");
            }
            character.Character.Gold -= price;
            GiveEnergy(character, BeerEnergy);
            return Balances(character, request.Store.UserOf(character));
        }

        [Route("character/buyWine")]
        public static object BuyWine(Request request)
        {
            return PayCrystals(request, WineCrystals, character => GiveEnergy(character, CharState.FullEnergy));
        }

        /// <summary>Forgets every learned skill, so all the points the level gives are free again.</summary>
        [Route("character/resetSkillPoints")]
        public static object ResetSkillPoints(Request request)
        {
            return PayCrystals(request, ResetSkillCrystals, character => character.Skills.Clear());
        }

        /// <summary>Takes the crystals from the character's account, then gives what they buy.</summary>
        private static object PayCrystals(Request request, int crystals, Action<CharState> give)
        {
            CharState character = request.Character;
            UserObject user = character == null ? null : request.Store.UserOf(character);
            if (user == null)
            {
                return Store.Refuse("Character not found");
            }
            if (user.Crystal < crystals)
            {
                return Store.Refuse("You do not have enough crystals");
            }
            user.Crystal -= crystals;
            give(character);
            return Balances(character, user);
        }
    }
}
