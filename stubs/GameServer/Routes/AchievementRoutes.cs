// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>characterAchievementQuest/, characterAchievementEnemy/: every quest or enemy, with the character's won count of those it has beaten.</summary>
    public static class AchievementRoutes
    {
        [Route("characterAchievementQuest/get")]
        public static object Quests(Request request)
        {
            CharState character = request.Character;
            return new RESULTWebserviceObject
            {
                QuestObjects = request.Catalogue.quests.Select(q => q.quest).ToList(),
                CharacterAchievementQuestObjects = character == null ? new List<CharacterAchievementQuestObject>() : character.QuestAchievements
            };
        }

        [Route("characterAchievementEnemy/get")]
        public static object Enemies(Request request)
        {
            CharState character = request.Character;
            return new RESULTWebserviceObject
            {
                EnemyObjects = request.Catalogue.quests.Select(q => q.enemy).GroupBy(e => e.Id).Select(g => g.First()).ToList(),
                CharacterAchievementEnemyObjects = character == null ? new List<CharacterAchievementEnemyObject>() : character.EnemyAchievements
            };
        }
    }
}
