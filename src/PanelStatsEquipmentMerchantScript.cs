/*
 * Fills a merchant item panel with one equipment item's stats and sends the buy or sell request
 * for that item. Which of the two item fields is set decides the mode. A merchant offer shows
 * "Buy" and goes through BuyCoroutine; an owned item shows "Sell" and goes through SellCoroutine.
 * In both modes the stats are compared with the character's equipped item of the same equipment
 * type, taken from the MerchantScript on the main camera. The www field also acts as a busy flag,
 * so a new request only starts once the previous reply has been read. On success the gold total
 * and the merchant list are refreshed and the panel closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelStatsEquipmentMerchantScript : MonoBehaviour {

    /// <summary>
    /// Owned item to sell, set by the code that opens the panel. It only takes effect when the
    /// merchant field is null, because SetStats and ClickBuySell check the merchant field first.
    /// </summary>
    [HideInInspector]
    public CharacterItemEquipmentObject characterItemEquipmentObject;
    /// <summary>
    /// Merchant offer being viewed. When it is set the panel is in buy mode, and BuyCoroutine posts
    /// this object.
    /// </summary>
    [HideInInspector]
    public CharacterItemEquipmentMerchantObject characterItemEquipmentMerchantObject;
    /// <summary>
    /// Equipped item of the same equipment type, looked up in SetStats. While it is null no
    /// comparison is drawn.
    /// </summary>
    [HideInInspector]
    public CharacterItemEquipmentObject characterItemEquipmentObjectEquiped;
    public GameObject panelImageRarity;
    public Image imageTypeItem;
    public Text textQuantityGold;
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
    public Button ButtonBuySell;
    /// <summary>
    /// Canvas found by tag in Start. Both coroutines pass it to the loading animation and to the
    /// error messages.
    /// </summary>
    private GameObject _canvas;
    /// <summary>
    /// Request in flight. It is non-null from the Buy or Sell call until its reply text has been
    /// read, and ClickBuySell ignores clicks while it is set.
    /// </summary>
    WWW www;

    void Start() {
        // This must be found before a click can start a coroutine, since both coroutines use it.
        _canvas = GameObject.FindWithTag("TagCanvas");
        SetStats();
    }

    void SetStats() {
        // The merchant offer is checked first, so with both fields set the panel acts as a buy
        // panel. With neither field set, the texts are left untouched.
        if(characterItemEquipmentMerchantObject != null) {
            textQuantityGold.text = characterItemEquipmentMerchantObject.Gold.ToString();
            // Sprites are looked up by Id in the app-wide type and rarity databases.
            imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentMerchantObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
            panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentMerchantObject.EquipmentRarityObject.Id).ItemEquipmentImage;
            // Merchant offers show the base item's Name, while owned items use their ToString
            // instead.
            textNameEquip.text = characterItemEquipmentMerchantObject.ItemEquipmentObject.ItemObject.Name;
            textStrengthValue.text = characterItemEquipmentMerchantObject.Strength.ToString();
            textAgilityValue.text = characterItemEquipmentMerchantObject.Agility.ToString();
            textIntelligenceValue.text = characterItemEquipmentMerchantObject.Intelligence.ToString();
            textHpValue.text = characterItemEquipmentMerchantObject.Hp.ToString();
            textDamageValue.text = characterItemEquipmentMerchantObject.Dmg.ToString();
            textArmorValue.text = characterItemEquipmentMerchantObject.Armor.ToString();
            textMagicArmorValue.text = characterItemEquipmentMerchantObject.MagicArmor.ToString();
            // Chance values get a percent suffix and the multiplier gets an x prefix. For example,
            // an evade of 12 reads "12%" and a multiplier of 2 reads "x2".
            textEvadeValue.text = characterItemEquipmentMerchantObject.EvadeChance.ToString() + "%";
            textCriticalChanceValue.text = characterItemEquipmentMerchantObject.CriticalChance.ToString() + "%";
            textCriticalMultiplierValue.text = "x" + characterItemEquipmentMerchantObject.CriticalMultiplier.ToString();
            textBlockChanceValue.text = characterItemEquipmentMerchantObject.BlockChance.ToString() + "%";

            ButtonBuySell.GetComponentInChildren<Text>().text = "Buy";

            // The equipped list lives on the MerchantScript attached to the main camera. If that
            // list is null the lookup is skipped, and the field keeps whatever value it already
            // had.
            if(Camera.main.gameObject.GetComponent<MerchantScript>().characterItemEquipmentObjectEquipeds != null)
            {
                // Find returns the first equipped item whose equipment type Id matches this
                // offer's, or null when none matches. For example, an offered helmet is compared
                // with the equipped helmet.
                characterItemEquipmentObjectEquiped = Camera.main.gameObject.GetComponent<MerchantScript>().characterItemEquipmentObjectEquipeds.Find(c => c.ItemEquipmentObject.EquipmentTypeObject.Id == characterItemEquipmentMerchantObject.ItemEquipmentObject.EquipmentTypeObject.Id);
            }

            if(characterItemEquipmentObjectEquiped != null) {
                // Runs after the plain values are written, passing the shown item's value first
                // and the equipped value second.
                GameObjectUtil.SetDifferenceText(textStrengthValue, characterItemEquipmentMerchantObject.Strength, characterItemEquipmentObjectEquiped.Strength);
                GameObjectUtil.SetDifferenceText(textAgilityValue, characterItemEquipmentMerchantObject.Agility, characterItemEquipmentObjectEquiped.Agility);
                GameObjectUtil.SetDifferenceText(textIntelligenceValue, characterItemEquipmentMerchantObject.Intelligence, characterItemEquipmentObjectEquiped.Intelligence);
                GameObjectUtil.SetDifferenceText(textHpValue, characterItemEquipmentMerchantObject.Hp, characterItemEquipmentObjectEquiped.Hp);
                GameObjectUtil.SetDifferenceText(textDamageValue, characterItemEquipmentMerchantObject.Dmg, characterItemEquipmentObjectEquiped.Dmg);
                GameObjectUtil.SetDifferenceText(textArmorValue, characterItemEquipmentMerchantObject.Armor, characterItemEquipmentObjectEquiped.Armor);
                GameObjectUtil.SetDifferenceText(textMagicArmorValue, characterItemEquipmentMerchantObject.MagicArmor, characterItemEquipmentObjectEquiped.MagicArmor);
                GameObjectUtil.SetDifferenceText(textEvadeValue, characterItemEquipmentMerchantObject.EvadeChance, characterItemEquipmentObjectEquiped.EvadeChance);
                GameObjectUtil.SetDifferenceText(textCriticalChanceValue, characterItemEquipmentMerchantObject.CriticalChance, characterItemEquipmentObjectEquiped.CriticalChance);
                GameObjectUtil.SetDifferenceText(textCriticalMultiplierValue, characterItemEquipmentMerchantObject.CriticalMultiplier, characterItemEquipmentObjectEquiped.CriticalMultiplier);
                GameObjectUtil.SetDifferenceText(textBlockChanceValue, characterItemEquipmentMerchantObject.BlockChance, characterItemEquipmentObjectEquiped.BlockChance);
            }
        }
        else if(characterItemEquipmentObject != null) {
            textQuantityGold.text = characterItemEquipmentObject.Gold.ToString();
            imageTypeItem.sprite = AppManager.instance.equipmentTypeObjectDatabase.Get(characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id).EquipmentImage;
            panelImageRarity.GetComponentInChildren<Image>().sprite = AppManager.instance.equipmentRarityObjectDatabase.Get(characterItemEquipmentObject.EquipmentRarityObject.Id).ItemEquipmentImage;
            // Same display steps as the buy branch, but the values come from the owned item.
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
            
            // The label only shows the mode. ClickBuySell chooses buy or sell from the same field
            // checks, not from this text.
            ButtonBuySell.GetComponentInChildren<Text>().text = "Sell";

            if(Camera.main.gameObject.GetComponent<MerchantScript>().characterItemEquipmentObjectEquipeds != null)
            {
                // The owned item is matched to the equipped item of its own equipment type, in the
                // same way as a merchant offer.
                characterItemEquipmentObjectEquiped = Camera.main.gameObject.GetComponent<MerchantScript>().characterItemEquipmentObjectEquipeds.Find(c => c.ItemEquipmentObject.EquipmentTypeObject.Id == characterItemEquipmentObject.ItemEquipmentObject.EquipmentTypeObject.Id);
            }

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
    }

    public void ClickReturn() {
        // Fechar a tela
        Destroy(gameObject);
    }

    public void ClickBuySell() {
        // A non-null www means a reply is still awaited, so the click is ignored. The coroutines
        // set it back to null once the reply text is read.
        if(www == null) {
            // Stops any earlier coroutine on this component before a new request starts.
            StopAllCoroutines();

            // Same order as in SetStats: a merchant offer means buy, otherwise an owned item means
            // sell. With neither set, nothing starts.
            if(characterItemEquipmentMerchantObject != null) {
                StartCoroutine("BuyCoroutine");
            }
            else if(characterItemEquipmentObject != null) {
                StartCoroutine("SellCoroutine");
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

    /// <summary>
    /// Posts the user Id, character Id and merchant offer to the buy service and waits for the
    /// reply. It then either shows the server's message, or refreshes gold and the merchant list
    /// and closes the panel.
    /// </summary>
    IEnumerator BuyCoroutine() {
        AppManager.instance.StartLoadingAnimation(_canvas);

        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        // For the user and the character, only their Ids are sent, in newly built objects.
        postWebserviceObject.UserObject = new UserObject() { Id = AppManager.instance.UserId };
        postWebserviceObject.CharacterObject = new CharacterObject() { Id = AppManager.instance.CharacterObject.Id };
        postWebserviceObject.CharacterItemEquipmentMerchantObject = characterItemEquipmentMerchantObject;

        www = new CharacterItemEquipmentMerchantObjectWebservice().Buy(postWebserviceObject);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        // Cleared right after the reply is read and before the error check. After a failure the
        // panel stays open and another click can try again.
        www = null;

        if(resultWebserviceObject.Error) {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
        }
        else {
            // Unity defers Destroy to the end of the frame, so the refresh and loading-animation
            // calls below still run.
            Destroy(gameObject);
            // The displayed gold is set to the total returned by the server.
            AppManager.instance.RefreshGold(resultWebserviceObject.Gold);
            Camera.main.GetComponent<MerchantScript>().Refresh();
            AppManager.instance.StopLoadingAnimation();
        }
    }

    /// <summary>
    /// Does the same as BuyCoroutine for an owned item: it posts the item to the sell service. On
    /// success it refreshes gold and the merchant list before closing.
    /// </summary>
    IEnumerator SellCoroutine() {
        AppManager.instance.StartLoadingAnimation(_canvas);

        POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
        postWebserviceObject.UserObject = new UserObject() { Id = AppManager.instance.UserId };
        postWebserviceObject.CharacterObject = new CharacterObject() { Id = AppManager.instance.CharacterObject.Id };
        postWebserviceObject.CharacterItemEquipmentObject = characterItemEquipmentObject;

        www = new CharacterItemEquipmentObjectWebservice().Sell(postWebserviceObject);
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        www = null;

        if(resultWebserviceObject.Error) {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(_canvas, resultWebserviceObject.Message);
        }
        else {
            AppManager.instance.RefreshGold(resultWebserviceObject.Gold);

            Camera.main.GetComponent<MerchantScript>().Refresh();

            // Destroy is deferred to the end of the frame, so StopLoadingAnimation still runs
            // after it.
            Destroy(gameObject);
            AppManager.instance.StopLoadingAnimation();
        }
    }
}
