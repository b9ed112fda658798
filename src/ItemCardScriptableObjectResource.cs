/*
 * Holds one item card entry, a name, an integer id and a sprite, as a Unity-serializable record.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemCardScriptableObjectResource
{
    [SerializeField]
    private string nameItemCard;

    [SerializeField]
    private int itemCardId;

    [SerializeField]
    private Sprite itemCardImage;

    public string NameItemCard 
    {
        get
        {
            return nameItemCard;
        }
        // Unlike the rarity, type and material records, every property here has a public setter,
        // so code can overwrite the values.
        set
        {
            nameItemCard = value;
        }
    }

    public int ItemCardId
    {
        get
        {
            return itemCardId;
        }
        // The id is not checked for uniqueness here.
        set
        {
            itemCardId = value;
        }
    }

    public Sprite ItemCardImage
    {
        get
        {
            return itemCardImage;
        }
        set
        {
            itemCardImage = value;
        }
    }
}
