// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public const int FullEnergy = 100;
        public const long EnergyRecoverMs = 180000;

        /// <summary>One energy point comes back every three minutes until energy is full.</summary>
        public void RecoverEnergy(long nowMs)
        {
            CharacterObject c = Character;
            if (c.EnergyMin >= FullEnergy)
            {
                c.LastEnergyRecoveredTime = nowMs;
                return;
            }
            long points = (nowMs - c.LastEnergyRecoveredTime) / EnergyRecoverMs;
            c.EnergyMin = Math.Min(FullEnergy, c.EnergyMin + points);
            c.LastEnergyRecoveredTime += points * EnergyRecoverMs;
            c.RemainingEnergyRecoverTime = c.EnergyMin >= FullEnergy ? 0 : EnergyRecoverMs - (nowMs - c.LastEnergyRecoveredTime);
        }

        /// <summary>Spends energy; false, and nothing spent, when there is not enough.</summary>
        public bool SpendEnergy(int energy)
        {
            RecoverEnergy(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            if (Character.EnergyMin < energy)
            {
                return false;
            }
            Character.EnergyMin -= energy;
            return true;
        }
    }

    /// <summary>character/, race/, class/, profession/: an account's characters and what a new one is made of.</summary>
    public static class CharacterRoutes
    {
        public const int MaxCharacters = 4;

        [Route("race/get")]
        public static object Races(Request request)
        {
            return request.Catalogue.races;
        }

        [Route("class/get")]
        public static object Classes(Request request)
        {
            return request.Catalogue.classes;
        }

        [Route("profession/get")]
        public static object Professions(Request request)
        {
            return request.Catalogue.professions;
        }

        /// <summary>{server}/{user}: the account's characters; {server}/{user}/{character}: one character sheet with its gear's stats.</summary>
        [Route("character/get")]
        public static object Get(Request request)
        {
            if (request.Segments.Length == 2)
            {
                return request.Store.Characters.Where(c => c.ServerId == request.Int(0) && c.UserId == request.Int(1)).Select(c => c.Character).ToList();
            }
            CharState state = request.Character;
            return state == null ? null : Battle.Fighter(state);
        }

        [Route("character/create")]
        public static object Create(Request request)
        {
            POSTWebserviceObject post = request.Post;
            CharacterObject sent = post.CharacterObject;
            Catalogue catalogue = request.Catalogue;
            Account account = request.Store.FindAccount(post.ServerId, post.UserObject.Id);
            RaceObject race = catalogue.races.Find(r => sent.RaceObject != null && r.Id == sent.RaceObject.Id);
            ClassObject classObject = catalogue.classes.Find(c => sent.ClassObject != null && c.Id == sent.ClassObject.Id);
            ProfessionObject profession = catalogue.professions.Find(p => sent.CharacterProfessionObject != null && sent.CharacterProfessionObject.ProfessionObject != null && p.Id == sent.CharacterProfessionObject.ProfessionObject.Id);
            GenderObject gender = catalogue.genders.Find(g => sent.GenderObject != null && g.Id == sent.GenderObject.Id);
            if (account == null || race == null || classObject == null || profession == null || gender == null || string.IsNullOrEmpty(sent.Name))
            {
                return Store.Refuse("Choose a race, a class, a profession and a gender, and give a name");
            }
            if (request.Store.FindCharacterByName(post.ServerId, sent.Name) != null)
            {
                return Store.Refuse("Character's name already in use, choose another");
            }
            if (request.Store.Characters.Count(c => c.ServerId == post.ServerId && c.UserId == account.User.Id) >= MaxCharacters)
            {
                return Store.Refuse("You already have " + MaxCharacters + " characters");
            }

            int id = request.Store.NewId();
            float strength = race.Strength + (float)classObject.StrengthLvl;
            float agility = race.Agility + (float)classObject.AgilityLvl;
            float intelligence = race.Intelligence + (float)classObject.IntelligenceLvl;
            float main = classObject.AttributeObject.Id == 1 ? strength : classObject.AttributeObject.Id == 2 ? agility : intelligence;
            CharacterObject character = new CharacterObject
            {
                Id = id, Name = sent.Name, Description = sent.Description, UserId = account.User.Id,
                RaceObject = race, ClassObject = classObject, GenderObject = gender,
                CharacterProfessionObject = new CharacterProfessionObject
                {
                    ProfessionObject = profession, Level = 1, ExpMin = 0, ExpMax = 100, RefineCost = 50, CraftCost = 50,
                    UserId = account.User.Id, CharacterId = id, CharacterName = sent.Name
                },
                CharacterQuestObjects = new List<CharacterQuestObject>(),
                Level = 1, ExpMin = 0, ExpMax = 100,
                Strength = strength, Agility = agility, Intelligence = intelligence,
                Hp = 100 + 10 * strength, Dmg = 5 + main, Armor = agility, MagicArmor = intelligence,
                EvadeChance = agility / 2, CriticalChance = 5, CriticalMultiplier = 1.5f, BlockChance = 2,
                EnergyMin = catalogue.startEnergy, EnergyMax = CharState.FullEnergy, Gold = catalogue.startGold,
                LastEnergyRecoveredTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            CharState state = new CharState { Character = character, ServerId = post.ServerId, UserId = account.User.Id };
            foreach (int itemId in catalogue.startEquipmentIds)
            {
                state.Equipment.Add(request.Store.NewEquipment(catalogue.Equipment(itemId)));
            }
            foreach (int itemId in catalogue.startMaterialIds)
            {
                state.AddMaterial(catalogue.Material(itemId), 5);
            }
            foreach (int itemId in catalogue.startCardIds)
            {
                state.AddCard(catalogue.Card(itemId), 1);
            }
            state.Receive(MessageKind.System, null, "Welcome", "Welcome to the game");
            request.Store.Characters.Add(state);
            return new RESULTWebserviceObject { CharacterObject = character };
        }

        [Route("character/delete")]
        public static object Delete(Request request)
        {
            CharState state = request.Character;
            if (state == null)
            {
                return Store.Refuse("Character not found");
            }
            request.Store.Characters.Remove(state);
            return new RESULTWebserviceObject();
        }

        [Route("character/refreshProfile")]
        public static object RefreshProfile(Request request)
        {
            CharState state = request.Character;
            Account account = request.Store.FindAccount(request.Int(0), request.Int(1));
            if (state == null || account == null)
            {
                return Store.Refuse("Character not found");
            }
            return new RESULTWebserviceObject { UserObject = UserRoutes.Reply(account.User), CharacterObject = state.Character };
        }

        [Route("character/getEnergyTime")]
        public static object GetEnergyTime(Request request)
        {
            CharState state = request.Character;
            if (state == null)
            {
                return null;
            }
            state.RecoverEnergy(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            return state.Character;
        }
    }
}
