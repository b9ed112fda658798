using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the boss artwork list, edited in the Inspector.
/// </summary>
public class BossObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<BossObjectResource> bossObjectResources = new List<BossObjectResource>();

    public BossObjectResource Get(int bossId)
    {
        return this.bossObjectResources.Find(c => c.Id == bossId);
    }
}
