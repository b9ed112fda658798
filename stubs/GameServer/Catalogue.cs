// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    /// <summary>A quest of the catalogue with the enemy it fights and what a win gives.</summary>
    public class QuestEntry
    {
        public QuestObject quest;
        public EnemyObject enemy;
        public CharacterObject enemyStats;
        public int exp;
        public int gold;
        public int cardChance;
        public int cardId;
        public List<int> materialIds = new List<int>();
        public int equipmentId;
    }

    public class PromotionalCode
    {
        public string code;
        public int crystals;
    }

    public class CrystalPack
    {
        public string sku;
        public int crystals;
    }

    /// <summary>Everything the server knows before anyone plays, read from catalogue.json (ids as in assets/).</summary>
    public class Catalogue
    {
        public List<RaceObject> races;
        public List<ClassObject> classes;
        public List<GenderObject> genders;
        public List<ProfessionObject> professions;
        public List<CharacterItemEquipmentObject> equipment;
        public List<ItemMaterialObject> materials;
        public List<ItemCardObject> cards;
        public List<int> bossCardIds;
        public List<SkillObject> skills;
        public List<QuestEntry> quests;
        public List<BossObject> bosses;
        public List<ActObject> acts;
        public List<PromotionalCode> promotionalCodes;
        public List<CrystalPack> crystalPacks;
        public ExploreTable explore;
        public MineTable mine;
        public int startCrystal;
        public int startGold;
        public int startEnergy;
        public List<int> startEquipmentIds;
        public List<int> startMaterialIds;
        public List<int> startCardIds;

        public static string DefaultPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "catalogue.json"); }
        }

        public static Catalogue Load(string path)
        {
            return (Catalogue)JsonSerializer.Deserialize(typeof(Catalogue), File.ReadAllText(path));
        }

        public CharacterItemEquipmentObject Equipment(int itemId)
        {
            return equipment.Find(e => e.ItemEquipmentObject.ItemObject.Id == itemId);
        }

        public ItemMaterialObject Material(int itemId)
        {
            return materials.Find(m => m.ItemObject.Id == itemId);
        }

        public ItemCardObject Card(int itemId)
        {
            return cards.Find(c => c.ItemObject.Id == itemId);
        }
    }
}
