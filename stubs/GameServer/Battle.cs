// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>Works a fight out hit by hit from the two sides' stats.</summary>
    public static class Battle
    {
        private const int MaxHits = 200;

        /// <summary>The character's stats with its equipped items and card added, as it fights.</summary>
        public static CharacterObject Fighter(CharState state)
        {
            CharacterObject fighter = Store.Copy(state.Character);
            foreach (CharacterItemEquipmentObject item in state.Equipment.FindAll(e => e.Equiped))
            {
                fighter.Strength += item.Strength;
                fighter.Agility += item.Agility;
                fighter.Intelligence += item.Intelligence;
                fighter.Hp += item.Hp;
                fighter.Dmg += item.Dmg;
                fighter.Armor += item.Armor;
                fighter.MagicArmor += item.MagicArmor;
                fighter.EvadeChance += item.EvadeChance;
                fighter.CriticalChance += item.CriticalChance;
                fighter.CriticalMultiplier += item.CriticalMultiplier;
                fighter.BlockChance += item.BlockChance;
            }
            CharacterItemCardObject card = state.Cards.Find(c => c.Equiped);
            if (card != null)
            {
                ItemCardObject stats = card.ItemCardObject;
                fighter.Strength += (float)stats.Strength;
                fighter.Agility += (float)stats.Agility;
                fighter.Intelligence += (float)stats.Intelligence;
                fighter.Hp += (float)stats.Hp;
                fighter.Dmg += (float)stats.Dmg;
                fighter.Armor += (float)stats.Armor;
                fighter.MagicArmor += (float)stats.MagicArmor;
                fighter.EvadeChance += (float)stats.EvadeChance;
                fighter.CriticalChance += (float)stats.CriticalChance;
                fighter.CriticalMultiplier += (float)stats.CriticalMultiplier;
                fighter.BlockChance += stats.BlockChance;
            }
            return fighter;
        }

        /// <summary>The two sides hit in turn, the attacker first, until one falls; Won tells whether the attacker won.</summary>
        public static BattleObject Fight(CharacterObject attacker, CharacterObject defensor, Random random)
        {
            BattleObject battle = new BattleObject { Attacker = attacker, Defensor = defensor };
            float[] hp = { Math.Max(1, attacker.Hp), Math.Max(1, defensor.Hp) };
            CharacterObject[] sides = { attacker, defensor };
            for (int hit = 0; hit < MaxHits && hp[0] > 0 && hp[1] > 0; hit++)
            {
                int from = hit % 2, to = 1 - from;
                battle.AttackObjects.Add(Hit(sides[from], sides[to], hp, from, to, random));
            }
            battle.Won = hp[1] <= 0 || (hp[0] > 0 && hp[0] / attacker.Hp >= hp[1] / defensor.Hp);
            return battle;
        }

        private static AttackObject Hit(CharacterObject hitter, CharacterObject target, float[] hp, int from, int to, Random random)
        {
            float before = hp[to];
            float damage = 0;
            string description;
            if (random.Next(100) < target.EvadeChance)
            {
                description = target.Name + " evaded the attack of " + hitter.Name + ".";
            }
            else
            {
                damage = Math.Max(1, hitter.Dmg + hitter.Strength / 2 - target.Armor / 2);
                description = hitter.Name + " hit " + target.Name;
                if (random.Next(100) < hitter.CriticalChance)
                {
                    damage *= Math.Max(1, hitter.CriticalMultiplier);
                    description += " with a critical blow";
                }
                if (random.Next(100) < target.BlockChance)
                {
                    damage /= 2;
                    description += ", half blocked,";
                }
                damage = (float)Math.Round(damage, 1);
                description += " for " + damage + " damage.";
                hp[to] = Math.Max(0, hp[to] - damage);
            }
            return new AttackObject
            {
                Description = description,
                Damage = damage,
                PlayerAttack = from == 0,
                AttackerAtualHp = hp[from],
                AttackerBeforeHp = hp[from],
                AttackerMaxHp = Math.Max(1, hitter.Hp),
                DefensorAtualHp = hp[to],
                DefensorBeforeHp = before,
                DefensorMaxHp = Math.Max(1, target.Hp)
            };
        }
    }
}
