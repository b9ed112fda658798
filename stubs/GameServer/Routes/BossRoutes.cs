// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class CharState
    {
        /// <summary>Per boss: the epoch ms from which each mode may attack again.</summary>
        public List<CharacterBossObject> Bosses = new List<CharacterBossObject>();
        public List<CharacterBossItemEquipmentObject> BossEquipmentDrops = new List<CharacterBossItemEquipmentObject>();
        public List<CharacterBossItemCardObject> BossCardDrops = new List<CharacterBossItemCardObject>();
    }

    /// <summary>characterBoss/: the bosses; each may be beaten once a day with gold and once a day with crystals (boss tutorial).</summary>
    public static class BossRoutes
    {
        /// <summary>Chance of the boss's card on a win, in tenths of a percent.</summary>
        public const int CardChance = 250;
        public const int BossEnergy = 25;

        [Route("characterBoss/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                RESULTWebserviceObject refused = Store.Refuse("Character not found");
                refused.CharacterBossItemEquipmentObjects = new List<CharacterBossItemEquipmentObject>();
                refused.CharacterBossItemCardObjects = new List<CharacterBossItemCardObject>();
                return refused;
            }
            return new RESULTWebserviceObject
            {
                BossObjects = request.Catalogue.bosses,
                CharacterBossObjects = character.Bosses,
                CharacterBossItemEquipmentObjects = character.BossEquipmentDrops,
                CharacterBossItemCardObjects = character.BossCardDrops
            };
        }

        /// <summary>Pays 25 energy and the boss's gold or crystal cost and fights it; a win gives its exp, gold, one of its equipment drops
        /// and, by CardChance, its card, and the next attack in the same mode waits for the next day (UTC); after a loss one may try again.</summary>
        [Route("characterBoss/attack")]
        public static object Attack(Request request)
        {
            CharState character = request.Character;
            POSTWebserviceObject post = request.Post;
            BossObject boss = character == null || post.BossObject == null ? null : request.Catalogue.bosses.Find(b => b.Id == post.BossObject.Id);
            if (boss == null)
            {
                return new BattleObject { Error = true, Message = "Boss not found" };
            }
            CharacterBossObject record = character.Bosses.Find(b => b.BossObject.Id == boss.Id);
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (record != null && now < (post.WithGold ? record.TimeToAttackGold : record.TimeToAttackCrystal))
            {
                return new BattleObject { Error = true, Message = "You already defeated this boss with " + (post.WithGold ? "gold" : "crystals") + " today" };
            }
            UserObject user = request.Store.UserOf(character);
            if (post.WithGold ? character.Character.Gold < boss.GoldCost : user.Crystal < boss.CrystalCost)
            {
                return new BattleObject { Error = true, Message = post.WithGold ? "You do not have enough gold" : "You do not have enough crystals" };
            }
            if (!character.SpendEnergy(BossEnergy))
            {
                return new BattleObject { Error = true, Message = "Insufficient energy!" };
            }
            if (post.WithGold)
            {
                character.Character.Gold -= boss.GoldCost;
            }
            else
            {
                user.Crystal -= boss.CrystalCost;
            }
            if (record == null)
            {
                character.Bosses.Add(record = new CharacterBossObject { BossObject = boss });
            }
            CharacterObject enemy = new CharacterObject
            {
                Name = boss.Name, Level = boss.RecommendedLevel, Strength = (float)boss.Strength, Agility = (float)boss.Agility, Intelligence = (float)boss.Intelligence,
                Hp = (float)boss.HpMax, Dmg = (float)boss.Dmg, EvadeChance = (float)boss.EvadeChance, CriticalChance = (float)boss.CriticalChance,
                CriticalMultiplier = (float)boss.CriticalMultiplier, BlockChance = boss.BlockChance
            };
            BattleObject battle = Battle.Fight(Battle.Fighter(character), enemy, QuestRoutes.Random);
            battle.CharacterBossObject = record;
            if (battle.Won)
            {
                long tomorrow = new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeMilliseconds();
                if (post.WithGold)
                {
                    record.TimeToAttackGold = tomorrow;
                }
                else
                {
                    record.TimeToAttackCrystal = tomorrow;
                }
                character.GainExp(boss.Exp);
                character.Character.Gold += boss.Gold;
                if (boss.BossItemEquipmentObjects.Count > 0)
                {
                    BossItemEquipmentObject drop = boss.BossItemEquipmentObjects[QuestRoutes.Random.Next(boss.BossItemEquipmentObjects.Count)];
                    CharacterItemEquipmentObject item = request.Store.NewEquipment(request.Catalogue.Equipment(drop.ItemEquipmentObject.ItemObject.Id));
                    item.EquipmentRarityObject = boss.EquipmentRarityObject;
                    item.Strength = (float)drop.Strength;
                    item.Agility = (float)drop.Agility;
                    item.Intelligence = (float)drop.Intelligence;
                    item.Hp = (float)drop.Hp;
                    item.Dmg = (float)drop.Dmg;
                    item.Armor = (float)drop.Armor;
                    item.MagicArmor = (float)drop.MagicArmor;
                    item.EvadeChance = (float)drop.EvadeChance;
                    item.CriticalChance = (float)drop.CriticalChance;
                    item.CriticalMultiplier = (float)drop.CriticalMultiplier;
                    item.BlockChance = (float)drop.BlockChance;
                    character.Equipment.Add(item);
                    battle.CharacterItemEquipmentObjects.Add(item);
                    if (!character.BossEquipmentDrops.Exists(d => d.BossId == boss.Id && d.ItemEquipmentObject.ItemObject.Id == drop.ItemEquipmentObject.ItemObject.Id))
                    {
                        character.BossEquipmentDrops.Add(new CharacterBossItemEquipmentObject { BossId = boss.Id, ItemEquipmentObject = drop.ItemEquipmentObject });
                    }
                }
                if (boss.ItemCardObject != null && QuestRoutes.Random.Next(1000) < CardChance)
                {
                    character.AddCard(boss.ItemCardObject, 1);
                    battle.ItemCardObjects.Add(boss.ItemCardObject);
                    if (!character.BossCardDrops.Exists(d => d.BossId == boss.Id))
                    {
                        character.BossCardDrops.Add(new CharacterBossItemCardObject { BossId = boss.Id, ItemCardObject = boss.ItemCardObject });
                    }
                }
            }
            return battle;
        }
    }
}
