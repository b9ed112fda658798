/*
 * Holds one material item entry, a name, an integer id and a sprite, serialized by Unity and
 * exposed only through getters.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemMaterialScriptableObjectResource
{
    [SerializeField]
    private string nameItem;

    [SerializeField]
    private int itemMaterialId;

    [SerializeField]
    private Sprite itemMaterialImage;

    /// <summary>
    /// Unity stores the data by its serialized fields, so the order of these properties does not
    /// affect it.
    /// </summary>
    public int ItemMaterialId
    {
        get
        {
            return itemMaterialId;
        }
    }

    public Sprite ItemMaterialImage
    {
        get
        {
            return itemMaterialImage;
        }
    }

    public string NameItem
    {
        get
        {
            return nameItem;
        }
    }
}
