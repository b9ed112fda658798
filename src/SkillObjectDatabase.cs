/*
 * Holds the skill list as a ScriptableObject asset and returns it whole or finds one entry by id.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<SkillObjectResource> skillObjectResources = new List<SkillObjectResource>();

    /// <summary>
    /// Returns the list itself, not a copy.
    /// </summary>
    public List<SkillObjectResource> Get()
    {
        return this.skillObjectResources;
    }

    public SkillObjectResource Get(int skillId)
    {
        // Find returns the first entry whose SkillId matches, or null if none does.
        return this.skillObjectResources.Find(c => c.SkillId == skillId);
    }
}
