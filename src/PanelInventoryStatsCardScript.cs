/*
 * Shows the full stats of one card item and lets the player equip or unequip it. Start copies each
 * stat from the card's ItemCardObject into its text field and looks up the card picture by the
 * item id. It then shapes the equip button according to the screen the panel was opened from.
 * ClickEquip starts EquipCoroutine, which sends an equip or unequip request matching the card's
 * current state and waits for the reply. It then either shows the server's error message, or
 * refreshes the InventoryScript on the main camera and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelInventoryStatsCardScript : MonoBehaviour 
{
    [HideInInspector]
    public GameObjectUtil.FROM_SCREEN fromScreen;
    public CharacterItemCardObject characterItemCardObjectEquipped;
    public CharacterItemCardObject characterItemCardObject;
    public Image imageCard;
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
    public Button ButtonEquip;
    private GameObject _canvas;
    /// <summary>
    /// Holds the pending or finished equip request; while it is non-null, ClickEquip starts
    /// nothing.
    /// </summary>
    private WWW _www;

    void Start()
    {
        _canvas = GameObject.FindWithTag("TagCanvas");
        textNameEquip.text = characterItemCardObject.ItemCardObject.ItemObject.Name;
        textStrengthValue.text = characterItemCardObject.ItemCardObject.Strength.ToString();
        textAgilityValue.text = characterItemCardObject.ItemCardObject.Agility.ToString();
        textIntelligenceValue.text = characterItemCardObject.ItemCardObject.Intelligence.ToString();
        textHpValue.text = characterItemCardObject.ItemCardObject.Hp.ToString();
        textDamageValue.text = characterItemCardObject.ItemCardObject.Dmg.ToString();
        textArmorValue.text = characterItemCardObject.ItemCardObject.Armor.ToString();
        textMagicArmorValue.text = characterItemCardObject.ItemCardObject.MagicArmor.ToString();
        // Chance values get a percent suffix and the multiplier an x prefix; for example, a
        // multiplier of 2 reads "x2".
        textEvadeValue.text = characterItemCardObject.ItemCardObject.EvadeChance.ToString() + "%";
        textCriticalChanceValue.text = characterItemCardObject.ItemCardObject.CriticalChance.ToString() + "%";
        textCriticalMultiplierValue.text = "x" + characterItemCardObject.ItemCardObject.CriticalMultiplier.ToString();
        textBlockChanceValue.text = characterItemCardObject.ItemCardObject.BlockChance.ToString() + "%";
        imageCard.sprite = AppManager.instance.itemCardObjectDatabase.Get(characterItemCardObject.ItemCardObject.ItemObject.Id).ItemCardImage;

        // On the card screen the button label reflects the current equip state, PVP and EXPLORER
        // hide the button, and any other screen leaves the button as the prefab sets it.
        switch (fromScreen)
        {
            case GameObjectUtil.FROM_SCREEN.CARD:
                if(characterItemCardObject.Equiped)
                {
                    ButtonEquip.GetComponentInChildren<Text>().text = "Unequip";
                }
                else
                {
                    ButtonEquip.GetComponentInChildren<Text>().text = "Equip";
                }
                SetStatsCompare();
                break;
            case GameObjectUtil.FROM_SCREEN.PVP: 
                ButtonEquip.gameObject.SetActive(false);
                break;
            case GameObjectUtil.FROM_SCREEN.EXPLORER: 
                ButtonEquip.gameObject.SetActive(false);
                break;
        }
    }

    private void SetStatsCompare()
    {
        if (characterItemCardObjectEquipped != null)
        {
        }
    }

    private void SetStats()
    {
    }

    public void ClickReturn()
    {
        Destroy(gameObject);
    }

    public void ClickEquip()
    {
        // When opened from the PVP screen the panel never sends a request, even though Start has
        // already hidden the button there.
        if(fromScreen == GameObjectUtil.FROM_SCREEN.PVP)
        {
          return;
        }

        // EquipCoroutine sets _www and never clears it, so each panel sends at most one equip or
        // unequip request; StopCoroutine ends any earlier run by name before the new start.
        if(_www == null)
        {
            StopCoroutine("EquipCoroutine");
            StartCoroutine("EquipCoroutine");
        }
    }

    IEnumerator EquipCoroutine()
    {
        if (characterItemCardObject.Equiped)
        {
            _www = new CharacterItemCardObjectWebservice().Unequip(characterItemCardObject);
        }
        else
        {
            _www = new CharacterItemCardObjectWebservice().Equip(characterItemCardObject);
        }

        yield return _www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(_www.text);

        if (resultWebserviceObject.Error)
        {
            AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
        }
        else
        {
            // On success the inventory on the main camera reloads before this panel is destroyed;
            // on error the panel stays open with the message shown.
            Camera.main.gameObject.GetComponent<InventoryScript>().Refresh();
            Destroy(gameObject);
        }
    }
}
