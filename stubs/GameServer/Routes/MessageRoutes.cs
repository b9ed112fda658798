// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>A message's type, as MessageTypeObject's id.</summary>
    public enum MessageKind { Player = 1, Auction, Pvp, Blacksmith, System }

    public partial class CharState
    {
        public List<CharacterMessageObject> Messages = new List<CharacterMessageObject>();

        /// <summary>Adds a message from a character, or from the game when from is null.</summary>
        public void Receive(MessageKind kind, CharState from, string subject, string text)
        {
            Messages.Add(new CharacterMessageObject
            {
                MessageTypeObject = new MessageTypeObject { Id = (int)kind }, UserId = UserId, CharacterId = Id, Subject = subject, Text = text,
                UserIdSender = from == null ? 0 : from.UserId, CharacterIdSender = from == null ? 0 : from.Id, CharacterNameSender = from == null ? null : from.Character.Name
            });
        }
    }

    /// <summary>characterMessage/: a character's messages by type.</summary>
    public static class MessageRoutes
    {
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
            target.Receive(MessageKind.Player, sender, sent.Subject, sent.Text ?? string.Empty);
            return new RESULTWebserviceObject();
        }
    }
}
