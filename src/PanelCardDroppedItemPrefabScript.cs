/*
 * Shows one card that a boss drops: Start looks up the card image by the item id and writes the
 * item name, so SetCharacterBossItemCardObject must be called before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCardDroppedItemPrefabScript : MonoBehaviour 
{
    public Image imageCard;
    public Text textDescItem;

    private CharacterBossItemCardObject characterBossItemCardObject;

	void Start () 
    {
        imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterBossItemCardObject.ItemCardObject.ItemObject.Id).ItemCardImage;
        textDescItem.text = characterBossItemCardObject.ItemCardObject.ItemObject.Name;
    }

    public void SetCharacterBossItemCardObject(CharacterBossItemCardObject characterBossItemCardObject)
    {
        this.characterBossItemCardObject = characterBossItemCardObject;
    }
}
