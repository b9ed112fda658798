// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public List<CharacterMessageObject> Messages = new List<CharacterMessageObject>();
    }

    /// <summary>characterMessage/: a character's messages by type (1 player, 2 auction, 3 pvp, 4 blacksmith, 5 system).</summary>
    public static class MessageRoutes
    {
        public const int PlayerMessage = 1;

        /// <summary>{s}/{u}/{c}/{type}: that type's messages, newest first.</summary>
        [Route("characterMessage/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            if (character == null)
            {
                return Store.Refuse("Character not found");
            }
            int type = request.Int(3);
            return new RESULTWebserviceObject { CharacterMessageObjects = character.Messages.Where(m => m.MessageTypeObject.Id == type).Reverse().ToList() };
        }

        /// <summary>A player message to the character of that name on the same server.</summary>
        [Route("characterMessage/sendWithName")]
        public static object SendWithName(Request request)
        {
            POSTWebserviceObject post = request.Post;
            CharState sender = request.Character;
            CharState target = post.TargetCharacterObject == null ? null : request.Store.FindCharacterByName(post.ServerId, post.TargetCharacterObject.Name);
            if (sender == null || target == null)
            {
                return Store.Refuse("Character not found");
            }
            CharacterMessageObject sent = post.CharacterMessageObject ?? new CharacterMessageObject();
            target.Messages.Add(new CharacterMessageObject
            {
                Id = request.Store.NewId(), MessageTypeObject = new MessageTypeObject { Id = PlayerMessage },
                UserIdSender = sender.UserId, CharacterIdSender = sender.Id, CharacterNameSender = sender.Character.Name,
                Subject = sent.Subject, Text = sent.Text ?? string.Empty, UserId = target.UserId, CharacterId = target.Id
            });
            return new RESULTWebserviceObject();
        }
    }
}
