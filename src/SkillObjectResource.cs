/*
 * Pairs a skill id with its sprite in a Unity-serializable record that SkillObjectDatabase
 * searches by SkillId.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillObjectResource
{
    [SerializeField]
    private int skillId;

    [SerializeField]
    private Sprite skillImage;

    public int SkillId
    {
        get
        {
            return skillId;
        }
        // Changing SkillId changes which lookup id finds this entry.
        set
        {
            skillId = value;
        }
    }

    public Sprite SkillImage
    {
        get
        {
            return skillImage;
        }
        set
        {
            skillImage = value;
        }
    }
}
