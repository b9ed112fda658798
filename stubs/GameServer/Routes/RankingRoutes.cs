// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public int Score = RankingRoutes.StartScore;
        public int Victories;
        public int Defeats;
    }

    /// <summary>ranking/: the server's characters ordered by score, and PvP duels that move the score.</summary>
    public static class RankingRoutes
    {
        public const int StartScore = 1000;
        public const int WinScore = 20;
        public const int LossScore = 10;
        public const int PvpEnergy = 5;
        public const int Opponents = 3;
        public const int Range = 50;
        private static readonly Random random = new Random();

        /// <summary>The server's characters, highest score first (the older character first on a tie).</summary>
        private static List<CharState> Ranking(Request request, int serverId)
        {
            return request.Store.Characters.Where(c => c.ServerId == serverId).OrderByDescending(c => c.Score).ThenBy(c => c.Id).ToList();
        }

        private static RankingObject Entry(List<CharState> ranking, CharState c)
        {
            return new RankingObject
            {
                UserId = c.UserId, CharacterId = c.Id, CharacterName = c.Character.Name, CharacterLevel = c.Character.Level,
                Score = c.Score, Victory = c.Victories, Defeat = c.Defeats, Rank = ranking.IndexOf(c) + 1
            };
        }

        private static RankingObject Missing()
        {
            return new RankingObject { Error = true, Message = "Character not found" };
        }

        /// <summary>{s}/{name}: one player; {s}/{u}/{c}: three random opponents; {s}/{u}/{c}/{initial}/{position}: the Range ranks above and below me or a position.</summary>
        [Route("ranking/get")]
        public static object Get(Request request)
        {
            List<CharState> ranking = Ranking(request, request.Int(0));
            if (request.Segments.Length == 2)
            {
                CharState found = request.Store.FindCharacterByName(request.Int(0), request.Segments[1]);
                return found == null ? Missing() : Entry(ranking, found);
            }
            CharState me = request.Character;
            if (request.Segments.Length == 3)
            {
                return ranking.Where(c => c != me).OrderBy(c => random.Next()).Take(Opponents).Select(c => Entry(ranking, c)).ToList();
            }
            int position = request.Segments[3] == "True" && me != null ? ranking.IndexOf(me) + 1 : request.Int(4);
            return new RankingListObject
            {
                LastRanking = ranking.Count, Range = Range,
                RankingObjects = ranking.Where((c, i) => Math.Abs(i + 1 - position) <= Range).Select(c => Entry(ranking, c)).ToList()
            };
        }

        [Route("ranking/getHimself")]
        public static object GetHimself(Request request)
        {
            CharState me = request.Character;
            return me == null ? Missing() : Entry(Ranking(request, me.ServerId), me);
        }

        /// <summary>A duel with the target: costs energy; the winner gains WinScore, the loser loses LossScore (not below 0).</summary>
        [Route("ranking/attack")]
        public static object Attack(Request request)
        {
            CharState me = request.Character, target = request.Target;
            if (me == null || target == null)
            {
                return new BattleObject { Error = true, Message = "Character not found" };
            }
            if (me == target)
            {
                return new BattleObject { Error = true, Message = "You can not attack yourself" };
            }
            if (!me.SpendEnergy(PvpEnergy))
            {
                return new BattleObject { Error = true, Message = "Insufficient energy!" };
            }
            BattleObject battle = Battle.Fight(Battle.Fighter(me), Battle.Fighter(target), random);
            CharState winner = battle.Won ? me : target, loser = battle.Won ? target : me;
            int lost = Math.Min(LossScore, loser.Score);
            winner.Score += WinScore;
            winner.Victories++;
            loser.Score -= lost;
            loser.Defeats++;
            battle.ScorePoints = battle.Won ? WinScore : -lost;
            target.Receive(MessageKind.Pvp, me, "Duel", me.Character.Name + (battle.Won ? " attacked you and won" : " attacked you and lost"));
            return battle;
        }
    }
}
