using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the equipment artwork list, one entry per equipment type, edited in the Inspector.
/// </summary>
public class EquipmentTypeObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<EquipmentTypeScriptableObjectResource> equipmentTypeScriptableObjectResources = new List<EquipmentTypeScriptableObjectResource>();

    public EquipmentTypeScriptableObjectResource Get(int equipmentTypeId)
    {
        return this.equipmentTypeScriptableObjectResources.Find(c => c.EquipmentTypelId == equipmentTypeId);
    }
}
