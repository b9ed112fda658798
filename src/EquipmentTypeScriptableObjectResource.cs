/*
 * Holds one equipment type entry, a description, an integer id and a sprite, set in Unity's
 * Inspector and read through getters.
 */
using System;
using UnityEngine;

[Serializable]
public class EquipmentTypeScriptableObjectResource
{
    [SerializeField]
    private string descriptionType;

    [SerializeField]
    private int equipmentTypelId;

    [SerializeField]
    private Sprite equipmentImage;

    public string DescriptionType
    {
        get
        {
            return descriptionType;
        }
    }

    /// <summary>
    /// There is no setter, so the id is changed by editing the serialized data.
    /// </summary>
    public int EquipmentTypelId
    {
        get
        {
            return equipmentTypelId;
        }
    }

    public Sprite EquipmentImage
    {
        get
        {
            return equipmentImage;
        }
    }
}
