using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the material artwork list, edited in the Inspector.
/// </summary>
public class ItemMaterialObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<ItemMaterialScriptableObjectResource> itemMaterialScriptableObjectResources = new List<ItemMaterialScriptableObjectResource>();

    public ItemMaterialScriptableObjectResource Get(int itemMaterialId)
    {
        return this.itemMaterialScriptableObjectResources.Find(c => c.ItemMaterialId == itemMaterialId);
    }
}
