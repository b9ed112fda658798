// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;

namespace GameServer
{
    public partial class CharState
    {
        public List<CharacterActObject> Votes = new List<CharacterActObject>();
    }

    /// <summary>characterAct/: the story acts and each character's one vote on an act.</summary>
    public static class ActRoutes
    {
        [Route("characterAct/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return new RESULTWebserviceObject { Error = true, Message = "Character not found", ActObjects = new List<ActObject>() };
            }
            return new RESULTWebserviceObject { ActObjects = request.Catalogue.acts, CharacterActObjects = character.Votes };
        }

        /// <summary>Counts the vote on the act and keeps it for the character; the kept act is marked finished for that
        /// character, so the client hides its vote button.</summary>
        [Route("characterAct/createVote")]
        public static object CreateVote(Request request)
        {
            CharState character = request.Character;
            CharacterActObject vote = request.Post.CharacterActObject;
            ActObject act = vote == null || vote.ActObject == null ? null : request.Catalogue.acts.Find(a => a.Id == vote.ActObject.Id);
            if (character == null || act == null)
            {
                return Store.Refuse("Act not found");
            }
            if (vote.VoteOption == 1)
            {
                act.Vote1++;
            }
            else
            {
                act.Vote2++;
            }
            ActObject kept = Store.Copy(act);
            kept.Finished = true;
            character.Votes.Add(new CharacterActObject { ActObject = kept, VoteOption = vote.VoteOption });
            return new RESULTWebserviceObject { CharacterActObjects = character.Votes };
        }
    }
}
