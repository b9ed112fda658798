/*
 * Shows details for one boss: name, experience, recommended level and image, a list of drop slots,
 * and buttons to zoom the image or go on to choose an attack mode. The drop data comes from the
 * BossScript on the main camera, filtered to this boss. There is one slot for each of nine
 * equipment type ids and one for the boss's card, and each is filled with either a dropped-item
 * panel or a placeholder. SetBossObject must be called before Start, and SetCharacterBossObject
 * before the attack button is used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelInfoBossPrefabScript : MonoBehaviour 
{
    public GameObject panelZoomImageBossPrefab;
    public GameObject contentBoss;
    public GameObject panelItemNoDroppedItemPrefab;
    public GameObject panelEquipmentDroppedItemPrefab;
    public GameObject panelCardDroppedItemPrefab;
    public GameObject panelSelectAttackModePrefab;
    public Image imageBoss;
    public Text textBossName;
    public Text textExpReceived;
    public Text textLevelRecommended;

    private GameObject _panelMain;
    private BossObject bossObject;
    private CharacterBossObject characterBossObject;

    void Start () 
    {
        textExpReceived.text = bossObject.Exp.ToString();
        textLevelRecommended.text = "Level recommended: " + bossObject.RecommendedLevel;
        textBossName.text = bossObject.Name;
        imageBoss.sprite = AppManager.instance.bossObjectDatabase.Get(bossObject.Id).ImageBoss;

        LoadBossItems();

        // This is found after the rows are built, and only the click handlers use it.
        _panelMain = GameObject.Find("PanelMain");
    }

    private void LoadBossItems()
    {
        // The lists are read from the BossScript component on the main camera each time the panel
        // starts.
        List<CharacterBossItemEquipmentObject> characterBossItemEquipmentObjects = Camera.main.GetComponent<BossScript>().GetCharacterBossItemEquipmentObjects();
        CharacterBossItemEquipmentObject characterBossItemEquipmentObject = null;
        
        GameObject panelItem = null;

        // Type ids 1 through 9 each get exactly one slot, so ten rows are added in all, counting
        // the card slot. For example, if this boss has a dropped item of type 3, slot 3 shows it;
        // otherwise a placeholder takes its place. Find returns the first match, so a second item
        // of the same type is not shown.
        for (int i = 1; i < 10; i++) 
        {
            characterBossItemEquipmentObject = characterBossItemEquipmentObjects.Find(c => c.BossId == bossObject.Id && c.ItemEquipmentObject.EquipmentTypeObject.Id == i);

            if (characterBossItemEquipmentObject == null)
            {
                panelItem = Instantiate(panelItemNoDroppedItemPrefab);    
            }
            else
            {
                panelItem = Instantiate(panelEquipmentDroppedItemPrefab);
                panelItem.GetComponent<PanelEquipmentDroppedItemPrefabScript>().SetBossObject(bossObject);
                panelItem.GetComponent<PanelEquipmentDroppedItemPrefabScript>().SetCharacterBossItemEquipmentObject(characterBossItemEquipmentObject);
            }

            panelItem.GetComponent<RectTransform>().SetParent(contentBoss.transform, false);
        }

        // The card slot matches only the boss's own card id, so a card with another id recorded
        // for this boss is not shown.
        CharacterBossItemCardObject characterBossItemCardObject = Camera.main.GetComponent<BossScript>().GetCharacterBossItemCardObjects()
        .Find(c => c.BossId == bossObject.Id && c.ItemCardObject.ItemObject.Id == bossObject.ItemCardObject.ItemObject.Id);

        if (characterBossItemCardObject == null)
        {
            panelItem = Instantiate(panelItemNoDroppedItemPrefab);    
        }
        else
        {
            panelItem = Instantiate(panelCardDroppedItemPrefab);
            panelItem.GetComponent<PanelCardDroppedItemPrefabScript>().SetCharacterBossItemCardObject(characterBossItemCardObject);
        }

        panelItem.GetComponent<RectTransform>().SetParent(contentBoss.transform, false);
    }

    public void BossImageClick()
    {
        GameObject panelZoom = Instantiate(panelZoomImageBossPrefab);

        panelZoom.GetComponent<PanelZoomImageBossPrefabScript>().SetImageBoss(imageBoss.sprite);

        panelZoom.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }

    public void SetBossObject(BossObject bossObject)
    {
        this.bossObject = bossObject;
    }

    public void SetCharacterBossObject(CharacterBossObject characterBossObject)
    {
        this.characterBossObject = characterBossObject;
    }

    public void ReturnClick()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The attack-mode panel receives both the boss and the character-boss record.
    /// </summary>
    public void AttackClick()
    {
        GameObject panelSelectAttackMode = Instantiate(panelSelectAttackModePrefab);

        panelSelectAttackMode.GetComponent<PanelSelectAttackModePrefabScript>().SetCharacterBossObject(characterBossObject);
        panelSelectAttackMode.GetComponent<PanelSelectAttackModePrefabScript>().SetBossObject(bossObject);

        panelSelectAttackMode.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }
}
