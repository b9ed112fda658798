// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public List<CharacterAchievementQuestObject> QuestAchievements = new List<CharacterAchievementQuestObject>();
        public List<CharacterAchievementEnemyObject> EnemyAchievements = new List<CharacterAchievementEnemyObject>();
        public int QuestTurn;

        /// <summary>Adds experience; each time it reaches expMax the character goes up a level: the rest carries over,
        /// expMax becomes 100 × level, and the class's per-level strength, agility and intelligence are added with what they give
        /// (as at creation: 10 hp a strength point, damage by the main attribute, armor by agility, magic armor by intelligence).</summary>
        public void GainExp(int exp)
        {
            CharacterObject c = Character;
            c.ExpMin += exp;
            while (c.ExpMin >= c.ExpMax)
            {
                c.ExpMin -= c.ExpMax;
                c.Level++;
                c.ExpMax = 100 * c.Level;
                ClassObject classObject = c.ClassObject;
                float strength = (float)classObject.StrengthLvl, agility = (float)classObject.AgilityLvl, intelligence = (float)classObject.IntelligenceLvl;
                c.Strength += strength;
                c.Agility += agility;
                c.Intelligence += intelligence;
                c.Hp += 10 * strength;
                c.Dmg += classObject.AttributeObject.Id == 1 ? strength : classObject.AttributeObject.Id == 2 ? agility : intelligence;
                c.Armor += agility;
                c.MagicArmor += intelligence;
                c.EvadeChance += agility / 2;
            }
        }

        /// <summary>Counts a won quest and the enemy it beat.</summary>
        public void CountVictory(QuestEntry entry)
        {
            CharacterAchievementQuestObject quest = QuestAchievements.Find(a => a.QuestObject.Id == entry.quest.Id);
            if (quest == null)
            {
                QuestAchievements.Add(quest = new CharacterAchievementQuestObject { QuestObject = entry.quest });
            }
            quest.Victory++;
            CharacterAchievementEnemyObject enemy = EnemyAchievements.Find(a => a.EnemyObject.Id == entry.enemy.Id);
            if (enemy == null)
            {
                EnemyAchievements.Add(enemy = new CharacterAchievementEnemyObject { EnemyObject = entry.enemy });
            }
            enemy.Victory++;
        }
    }

    /// <summary>characterQuest/: the quests on offer to a character; one costs 3 energy and fights the quest's enemy.</summary>
    public static class QuestRoutes
    {
        public const int QuestEnergy = 3;
        public const int OfferCount = 2;
        public static Random Random = new Random();

        private static CharacterQuestObject Offer(QuestEntry entry)
        {
            return new CharacterQuestObject { QuestObject = entry.quest, Exp = entry.exp, Gold = entry.gold, CardChance = entry.cardChance };
        }

        /// <summary>The character's two quests on offer (its CharacterQuestObjects); doing one, won or lost, offers the next two
        /// of the catalogue's quests whose enemy is at most one level above the character, in turn.</summary>
        private static List<CharacterQuestObject> Offers(Request request, CharState character, bool next)
        {
            CharacterObject c = character.Character;
            if (next || c.CharacterQuestObjects == null || c.CharacterQuestObjects.Count == 0)
            {
                List<QuestEntry> fit = request.Catalogue.quests.Where(q => q.enemyStats.Level <= c.Level + 1).ToList();
                c.CharacterQuestObjects = Enumerable.Range(character.QuestTurn, OfferCount).Select(i => Offer(fit[i % fit.Count])).ToList();
                c.CharacterQuestObjects.ForEach(o => o.Id = request.Store.NewId());
                character.QuestTurn = (character.QuestTurn + OfferCount) % fit.Count;
            }
            return c.CharacterQuestObjects;
        }

        [Route("characterQuest/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            return character == null ? new List<CharacterQuestObject>() : Offers(request, character, false);
        }

        /// <summary>A win gives the quest's exp (plus one bonus point per earlier win over its enemy, as the enemy achievements tell),
        /// its gold, one of each of its materials, its equipment, and its card by cardChance (tenths of a percent).</summary>
        [Route("characterQuest/doQuest")]
        public static object DoQuest(Request request)
        {
            CharState character = request.Character;
            CharacterQuestObject posted = request.Post.CharacterQuestObject;
            CharacterQuestObject offer = character == null || posted == null ? null : Offers(request, character, false).Find(o => o.Id == posted.Id);
            if (offer == null)
            {
                return new BattleObject { Error = true, Message = "This quest is no longer offered" };
            }
            if (!character.SpendEnergy(QuestEnergy))
            {
                return new BattleObject { Error = true, Message = "Insufficient energy!" };
            }
            QuestEntry entry = request.Catalogue.quests.Find(q => q.quest.Id == offer.QuestObject.Id);
            BattleObject battle = Battle.Fight(Battle.Fighter(character), Store.Copy(entry.enemyStats), Random);
            battle.CharacterQuestObject = offer;
            if (battle.Won)
            {
                CharacterAchievementEnemyObject kills = character.EnemyAchievements.Find(a => a.EnemyObject.Id == entry.enemy.Id);
                battle.BonusExp = kills == null ? 0 : kills.Victory;
                character.GainExp(entry.exp + battle.BonusExp);
                character.Character.Gold += entry.gold;
                foreach (int itemId in entry.materialIds)
                {
                    ItemMaterialObject material = request.Catalogue.Material(itemId);
                    character.AddMaterial(material, 1);
                    battle.CharacterItemMaterialObjects.Add(new CharacterItemMaterialObject { ItemMaterialObject = material, Quantity = 1 });
                }
                if (entry.equipmentId != 0)
                {
                    CharacterItemEquipmentObject item = request.Store.NewEquipment(request.Catalogue.Equipment(entry.equipmentId));
                    character.Equipment.Add(item);
                    battle.CharacterItemEquipmentObjects.Add(item);
                }
                if (entry.cardId != 0 && Random.Next(1000) < entry.cardChance)
                {
                    ItemCardObject card = request.Catalogue.Card(entry.cardId);
                    character.AddCard(card, 1);
                    battle.ItemCardObjects.Add(card);
                }
                character.CountVictory(entry);
            }
            Offers(request, character, true);
            return battle;
        }
    }
}
