// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>What an adventurer's explore gives (catalogue.json "explore"); chances in percent.</summary>
    public class ExploreTable
    {
        public int exp;
        public int goldMin;
        public int goldMax;
        public int equipmentChance;
        public List<int> equipmentIds = new List<int>();
        public int cardChance;
        public List<int> cardIds = new List<int>();
        public int professionExp;
    }

    /// <summary>A material a miner can find: its weight among the others and how many come at once.</summary>
    public class MineDrop
    {
        public int id;
        public int weight;
        public int min;
        public int max;
    }

    /// <summary>What a miner's dig gives (catalogue.json "mine").</summary>
    public class MineTable
    {
        public List<MineDrop> materials = new List<MineDrop>();
        public int draws;
        public int professionExp;
    }

    public partial class CharState
    {
        public CharacterProfessionObject Profession { get { return Character.CharacterProfessionObject; } }

        /// <summary>Adds profession experience; each time it reaches expMax the profession goes up a level, the rest carries over
        /// and expMax becomes 100 × level.</summary>
        public void GainProfessionExp(int exp)
        {
            CharacterProfessionObject p = Profession;
            p.ExpMin += exp;
            while (p.ExpMin >= p.ExpMax)
            {
                p.ExpMin -= p.ExpMax;
                p.Level++;
                p.ExpMax = 100 * p.Level;
            }
        }
    }

    /// <summary>characterProfession/get, explore, mine: the character's profession and the adventurer's and miner's work.</summary>
    public static class ProfessionRoutes
    {
        public const int ExploreEnergy = 7;
        public const int MineEnergy = 4;
        public static Random Random = new Random();

        public static POSTWebserviceObject Fail(string message, int gold = 0)
        {
            return new POSTWebserviceObject { Error = true, Message = message, Gold = gold };
        }

        /// <summary>Read by the client with JsonUtility: the bare CharacterProfessionObject.</summary>
        [Route("characterProfession/get")]
        public static object Get(Request request)
        {
            CharState state = request.Character;
            return state == null ? (object)Store.Refuse("Character not found") : state.Profession;
        }

        [Route("characterProfession/explore")]
        public static object Explore(Request request)
        {
            CharState state = request.Character;
            ExploreTable table = request.Catalogue.explore;
            if (state == null || !state.Profession.ProfessionObject.IsAdventure())
            {
                return Fail("Only adventurers can explore");
            }
            if (!state.SpendEnergy(ExploreEnergy))
            {
                return Fail("Insufficient energy!");
            }
            POSTWebserviceObject result = new POSTWebserviceObject
            {
                Exp = table.exp, Gold = Random.Next(table.goldMin, table.goldMax + 1),
                CharacterItemEquipmentObjects = new List<CharacterItemEquipmentObject>(), CharacterItemCardObjects = new List<CharacterItemCardObject>()
            };
            if (Random.Next(100) < table.equipmentChance)
            {
                CharacterItemEquipmentObject item = request.Store.NewEquipment(request.Catalogue.Equipment(table.equipmentIds[Random.Next(table.equipmentIds.Count)]));
                state.Equipment.Add(item);
                result.CharacterItemEquipmentObjects.Add(item);
            }
            if (Random.Next(100) < table.cardChance)
            {
                ItemCardObject card = request.Catalogue.Card(table.cardIds[Random.Next(table.cardIds.Count)]);
                state.AddCard(card, 1);
                result.CharacterItemCardObjects.Add(new CharacterItemCardObject { ItemCardObject = card, Quantity = 1 });
            }
            state.GainExp(result.Exp);
            state.Character.Gold += result.Gold;
            state.GainProfessionExp(table.professionExp);
            return result;
        }

        [Route("characterProfession/mine")]
        public static object Mine(Request request)
        {
            CharState state = request.Character;
            MineTable table = request.Catalogue.mine;
            if (state == null || !state.Profession.ProfessionObject.IsMiner())
            {
                return Fail("Only miners can mine");
            }
            if (!state.SpendEnergy(MineEnergy))
            {
                return Fail("Insufficient energy!");
            }
            List<CharacterItemMaterialObject> found = new List<CharacterItemMaterialObject>();
            for (int draw = 0; draw < table.draws; draw++)
            {
                int roll = Random.Next(table.materials.Sum(m => m.weight));
                int index = 0;
                while (roll >= table.materials[index].weight)
                {
                    roll -= table.materials[index].weight;
                    index++;
                }
                MineDrop drop = table.materials[index];
                int quantity = Random.Next(drop.min, drop.max + 1);
                ItemMaterialObject material = request.Catalogue.Material(drop.id);
                state.AddMaterial(material, quantity);
                CharacterItemMaterialObject tile = found.Find(m => m.ItemMaterialObject.ItemObject.Id == drop.id);
                if (tile == null)
                {
                    found.Add(new CharacterItemMaterialObject { ItemMaterialObject = material, Quantity = quantity });
                }
                else
                {
                    tile.Quantity += quantity;
                }
            }
            state.GainProfessionExp(table.professionExp);
            return new POSTWebserviceObject { Exp = table.professionExp, CharacterItemMaterialObjects = found };
        }
    }
}
