/*
 * Holds one rarity entry, a description, an integer id and a sprite, filled in through Unity's
 * Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class EquipmentRarityScriptableObjectResource
{
    [SerializeField]
    private string descriptionItem;

    [SerializeField]
    private int itemEquipmentlId;

    [SerializeField]
    private Sprite itemEquipmentImage;

    /// <summary>
    /// There are only getters, so code cannot change these values through this class; they come
    /// from serialized data.
    /// </summary>
    public string DescriptionItem
    {
        get
        {
            return descriptionItem;
        }
    }

    public int ItemEquipmentlId
    {
        get
        {
            return itemEquipmentlId;
        }
    }

    public Sprite ItemEquipmentImage
    {
        get
        {
            return itemEquipmentImage;
        }
    }
}
