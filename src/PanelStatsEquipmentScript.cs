/*
 * Shows one equipment item's stats in a panel and, depending on the screen that opened it, offers
 * to equip or unequip the item. Start reads fromScreen and the item, so the opener has to set them
 * before Start runs. Opened from the equipped list, the button unequips. Opened from the
 * inventory, it equips after a level check, and the stats are compared with the equipped item.
 * From the PVP or explorer screens the button is hidden. A successful request rebuilds the
 * inventory panels and closes this panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelStatsEquipmentScript : MonoBehaviour {

    /// <summary>
    /// Screen the panel was opened from. It selects the button label or visibility in Start and the
    /// web call in EquipCoroutine.
    /// </summary>
    [HideInInspector]
    public GameObjectUtil.FROM_SCREEN fromScreen;
    /// <summary>
    /// Equipped item used only for the inventory comparison. No comparison is drawn while it is
    /// null.
    /// </summary>
    public CharacterItemEquipmentObject characterItemEquipmentObjectEquiped;
    public CharacterItemEquipmentObject characterItemEquipmentObject;
    public GameObject panelImageRarity;
    [HideInInspector]
    public GameObject inventoryGameObject;
    public Image imageTypeItem;
    public Text textNameEquip;
    public Text textStrengthValue;
    public Text textAgilityValue;
    public Text textIntelligenceValue;
    public Text textHpValue;
    public Text textDamageValue;
    public Text textArmorValue;
    public Text textMagicArmorValue;
    public Text textEvadeValue;
    public Text textCriticalChanceValue;
    public Text textCriticalMultiplierValue;
    public Text textBlockChanceValue;
    public Text textLevelRequired;
    public Button ButtonEquip;
    private GameObject _canvas;
    /// <summary>
    /// True only while a reply is awaited, and ClickEquip ignores clicks while it is set.
    /// </summary>
    private bool _isSending;

    void Start() {
        _canvas = GameObject.FindWithTag("TagCanvas");

        imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
        panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
        textNameEquip.text = characterItemEquipmentObject.ToString();
        textStrengthValue.text = characterItemEquipmentObject.Strength.ToString();
        textAgilityValue.text = characterItemEquipmentObject.Agility.ToString();
        textIntelligenceValue.text = characterItemEquipmentObject.Intelligence.ToString();
        textHpValue.text = characterItemEquipmentObject.Hp.ToString();
        textDamageValue.text = characterItemEquipmentObject.Dmg.ToString();
        textArmorValue.text = characterItemEquipmentObject.Armor.ToString();
        textMagicArmorValue.text = characterItemEquipmentObject.MagicArmor.ToString();
        textEvadeValue.text = characterItemEquipmentObject.EvadeChance.ToString() + "%";
        textCriticalChanceValue.text = characterItemEquipmentObject.CriticalChance.ToString() + "%";
        textCriticalMultiplierValue.text = "x" + characterItemEquipmentObject.CriticalMultiplier.ToString();
        textBlockChanceValue.text = characterItemEquipmentObject.BlockChance.ToString() + "%";
        // The same level is checked against the character's level in EquipCoroutine before
        // equipping.
        textLevelRequired.text = "Level required: " + characterItemEquipmentObject.Level;

        // Personalizar a tela que ela se abriu
        switch(fromScreen) {
            // From the equipped list, the same button unequips, and the stats are shown without a
            // comparison.
            case GameObjectUtil.FROM_SCREEN.EQUIPPED: {
                    ButtonEquip.GetComponentInChildren<Text>().text = "Unequip";
                    break;
                }
            case GameObjectUtil.FROM_SCREEN.INVENTORY: {
                    // Setar se é maior, menor ou igual com o que temos equipado
                    SetStatsCompare();
                    break;
                }
            // PVP and explorer panels only display the item, so the button is hidden.
            case GameObjectUtil.FROM_SCREEN.PVP: {
                    ButtonEquip.gameObject.SetActive(false);
                    break;
                }
            case GameObjectUtil.FROM_SCREEN.EXPLORER: {
                    ButtonEquip.gameObject.SetActive(false);
                    break;
                }
        }
    }

    void SetStatsCompare() {
        if(characterItemEquipmentObjectEquiped != null) {
            GameObjectUtil.SetDifferenceText(textStrengthValue, characterItemEquipmentObject.Strength, characterItemEquipmentObjectEquiped.Strength);
            GameObjectUtil.SetDifferenceText(textAgilityValue, characterItemEquipmentObject.Agility, characterItemEquipmentObjectEquiped.Agility);
            GameObjectUtil.SetDifferenceText(textIntelligenceValue, characterItemEquipmentObject.Intelligence, characterItemEquipmentObjectEquiped.Intelligence);
            GameObjectUtil.SetDifferenceText(textHpValue, characterItemEquipmentObject.Hp, characterItemEquipmentObjectEquiped.Hp);
            GameObjectUtil.SetDifferenceText(textDamageValue, characterItemEquipmentObject.Dmg, characterItemEquipmentObjectEquiped.Dmg);
            GameObjectUtil.SetDifferenceText(textArmorValue, characterItemEquipmentObject.Armor, characterItemEquipmentObjectEquiped.Armor);
            GameObjectUtil.SetDifferenceText(textMagicArmorValue, characterItemEquipmentObject.MagicArmor, characterItemEquipmentObjectEquiped.MagicArmor);
            GameObjectUtil.SetDifferenceText(textEvadeValue, characterItemEquipmentObject.EvadeChance, characterItemEquipmentObjectEquiped.EvadeChance);
            GameObjectUtil.SetDifferenceText(textCriticalChanceValue, characterItemEquipmentObject.CriticalChance, characterItemEquipmentObjectEquiped.CriticalChance);
            GameObjectUtil.SetDifferenceText(textCriticalMultiplierValue, characterItemEquipmentObject.CriticalMultiplier, characterItemEquipmentObjectEquiped.CriticalMultiplier);
            GameObjectUtil.SetDifferenceText(textBlockChanceValue, characterItemEquipmentObject.BlockChance, characterItemEquipmentObjectEquiped.BlockChance);
        }
    }

    public void ClickReturn() {
        // Fechar a tela
        Destroy(gameObject);
    }

    public void ClickEquip() {
        // PVP panels never send a request, even if this handler is called.
        if(fromScreen == GameObjectUtil.FROM_SCREEN.PVP) {
            return;
        }

        // A click while a request is in flight is ignored, so no parallel request is sent.
        if(_isSending) {
            return;
        }
        // Stopping by name works only because the coroutine is also started by its name string.
        StopCoroutine("EquipCoroutine");
        StartCoroutine("EquipCoroutine");
    }

    IEnumerator EquipCoroutine() {
        AppManager.instance.StartLoadingAnimation(_canvas);

        WWW www = null;

        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.UserObject = new UserObject() { Id = AppManager.instance.UserId };
        postWebserviceObject.CharacterObject = new CharacterObject() { Id = AppManager.instance.CharacterObject.Id };
        postWebserviceObject.CharacterItemEquipmentObject = characterItemEquipmentObject;

        // Tirar ou equipar o item dependendo de onde veio
        switch(fromScreen) {
            case GameObjectUtil.FROM_SCREEN.EQUIPPED: {
                    www = new CharacterItemEquipmentObjectWebservice().Unequip(postWebserviceObject);
                    break;
                }
            case GameObjectUtil.FROM_SCREEN.INVENTORY: {
                    // The level check runs locally before any request. A level 5 character with a
                    // level 8 item gets the message and www stays null, while equal levels pass.
                    if(AppManager.instance.CharacterObject.Level < characterItemEquipmentObject.Level) {
                        AppManager.instance.StopLoadingAnimation();
                        AppManager.instance.ShowMessage(_canvas, MessagesUtil.GetMessageNeedLevelToEquip(characterItemEquipmentObject.Level));
                    }
                    else {
                        www = new CharacterItemEquipmentObjectWebservice().Equip(postWebserviceObject);
                    }
                    break;
                }
        }

        // A request exists only after the unequip call or a passed level check. Otherwise the
        // coroutine ends here.
        if(www != null) {
            _isSending = true;
            yield return www;

            RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
            // Reset once the reply is read, whether or not it reports an error, so the player can
            // click again.
            _isSending = false;

            // A null result is shown as a failed connection. Otherwise the server's own message is
            // shown.
            if(resultWebserviceObject == null || resultWebserviceObject.Error) {
                AppManager.instance.StopLoadingAnimation();
                AppManager.instance.ShowMessage(_canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
            }
            else {
                // Deleta as sprites e refaz - Para não comprometer nada
                inventoryGameObject.GetComponent<InventoryScript>().CleanAllPanels();
                inventoryGameObject.GetComponent<InventoryScript>().Refresh();

                // Destroy is deferred to the end of the frame, so the loading animation is still
                // stopped below.
                Destroy(gameObject);
                AppManager.instance.StopLoadingAnimation();
            }
        }
    }
}
