using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the rarity artwork list, edited in the Inspector.
/// </summary>
public class EquipmentRarityObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<EquipmentRarityScriptableObjectResource> equipmentRarityScriptableObjectResources = new List<EquipmentRarityScriptableObjectResource>();

    public EquipmentRarityScriptableObjectResource Get(int equipmentRarityId)
    {
        return this.equipmentRarityScriptableObjectResources.Find(c => c.ItemEquipmentlId == equipmentRarityId);
    }
}
