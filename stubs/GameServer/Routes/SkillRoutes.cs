// Part of the stand-in for the game's server (stubs/GameServer), not the real server.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class CharState
    {
        public List<CharacterSkillObject> Skills = new List<CharacterSkillObject>();

        /// <summary>One point at level 1 and one more every 4 levels (as the skill tutorial says), less the skills learned.</summary>
        public int SkillPoints
        {
            get { return 1 + (Character.Level - 1) / 4 - Skills.Count; }
        }
    }

    /// <summary>characterSkill/: learning skills with skill points and putting learned active skills in the three battle slots.</summary>
    public static class SkillRoutes
    {
        /// <summary>The catalogue, the learned skills and the free points: every skill reply carries them, on a refusal too.</summary>
        private static RESULTWebserviceObject Skills(Request request, CharState character, string refusal = null)
        {
            return new RESULTWebserviceObject
            {
                Error = refusal != null, Message = refusal, SkillObjects = request.Catalogue.skills,
                CharacterSkillObjects = character == null ? new List<CharacterSkillObject>() : character.Skills,
                SkillPoint = character == null ? 0 : character.SkillPoints
            };
        }

        private static SkillObject Posted(Request request)
        {
            CharacterSkillObject posted = request.Post.CharacterSkillObject;
            return posted == null || posted.SkillObject == null ? null : request.Catalogue.skills.Find(s => s.Id == posted.SkillObject.Id);
        }

        [Route("characterSkill/get")]
        public static object Get(Request request)
        {
            CharState character = request.Character;
            return Skills(request, character, character == null ? "Character not found" : null);
        }

        [Route("characterSkill/learn")]
        public static object Learn(Request request)
        {
            CharState character = request.Character;
            SkillObject skill = Posted(request);
            if (character == null || skill == null)
            {
                return Skills(request, character, "Skill not found");
            }
            if (character.SkillPoints <= 0)
            {
                return Skills(request, character, MessagesUtil.ERROR_SKILL_POINTS_NOT_ENOUGH);
            }
            character.Skills.Add(new CharacterSkillObject { SkillObject = skill });
            return Skills(request, character);
        }

        /// <summary>Puts a learned active skill in slot 1 to 3; the skill there before, or this skill's former slot, is emptied.</summary>
        [Route("characterSkill/select")]
        public static object Select(Request request)
        {
            CharState character = request.Character;
            SkillObject skill = Posted(request);
            int slot = request.Post.Slot;
            CharacterSkillObject learned = character == null || skill == null ? null : character.Skills.Find(s => s.SkillObject.Id == skill.Id);
            if (learned == null || !skill.Active)
            {
                return Skills(request, character, "Learn this active skill first");
            }
            character.Skills.ForEach(s => s.Slot = s.Slot == slot ? 0 : s.Slot);
            learned.Slot = slot;
            return Skills(request, character);
        }

        [Route("characterSkill/cleanSelect")]
        public static object CleanSelect(Request request)
        {
            CharState character = request.Character;
            int slot = request.Post.Slot;
            CharacterSkillObject used = character == null ? null : character.Skills.Find(s => s.Slot == slot);
            if (used == null)
            {
                return Skills(request, character, "This slot is empty");
            }
            used.Slot = 0;
            return Skills(request, character);
        }
    }
}
