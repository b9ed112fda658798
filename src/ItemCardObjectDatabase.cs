using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asset holding the card artwork list, edited in the Inspector.
/// </summary>
public class ItemCardObjectDatabase : ScriptableObject
{
    [SerializeField]
    private List<ItemCardScriptableObjectResource> itemCardScriptableObjectResources = new List<ItemCardScriptableObjectResource>();

    public ItemCardScriptableObjectResource Get(int itemCardId)
    {
        return this.itemCardScriptableObjectResources.Find(c => c.ItemCardId == itemCardId);
    }
}
