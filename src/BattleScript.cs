/*
 * Replays a finished battle from the static battleObject, which must be set, with from_screen,
 * before this scene starts. Start writes both names and starts ShowBattleCoroutine, which each
 * second appends one attack's description to the report, sets the four HP bars from that attack
 * and spawns a floating damage number. While it runs, a scrollbar listener resets the report to
 * value 0 on every change; the listener is removed a second after the last attack or at once on
 * ClickSkip. ClickSkip shows the result panel, whose content depends on from_screen, and ClickOk
 * returns to the scene it names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BattleScript : MonoBehaviour {

    /// <summary>
    /// Static so another scene can set them before loading this one; they keep their values until
    /// overwritten.
    /// </summary>
    public static GameObjectUtil.FROM_SCREEN from_screen;
    /// <summary>
    /// Read by Start, the replay and the result panels; Start dereferences it, so it must not be
    /// null.
    /// </summary>
    public static BattleObject battleObject;

    /// <summary>
    /// Damage numbers are spawned as children of the panel of the side that was hit.
    /// </summary>
    public GameObject textDamageAnimPrefab;

    public GameObject panelAttacker;
    public GameObject panelDefensor;
    public GameObject contentReportBattle;
    /// <summary>
    /// Hidden until ShowResultBattle activates it.
    /// </summary>
    public GameObject panelShowItensConquered;

    //Resultado
    public GameObject panelResultBattle;

    /// <summary>
    /// Result rows are spawned under contentGainsItems; the score, exp and gold prefabs need a Text
    /// child for the value.
    /// </summary>
    public GameObject panelScoreItemPrefab;

    //Itens conquistados
    public GameObject contentGainsItems;
    public GameObject panelExpItemPrefab;
    public GameObject panelGoldItemPrefab;
    public GameObject panelMaterialItemPrefab;
    public GameObject panelEquipmentItemPrefab;
    public GameObject panelCardItemPrefab;

    //How is begining
    public Image hpAttackerFilled;
    /// <summary>
    /// Filled bars take the attack's current HP ratio and Before bars its HP before the attack; the
    /// ratio becomes the x scale, clamped to 0..1.
    /// </summary>
    public Image hpDefensorFilled;
    //How end
    public Image hpAttackerBefore;
    public Image hpDefensorBefore;

    /// <summary>
    /// Index 0 is the win image and index 1 the loss image, so the array needs at least two
    /// entries.
    /// </summary>
    public Sprite[] sprite;
    /// <summary>
    /// Reset to 0 by SetFocusToBottom while the replay runs.
    /// </summary>
    public Scrollbar scrollbar;

    public Text textNameAttcker;
    public Text textNameDefensor;
    /// <summary>
    /// Changed to "Ok" only when the replay finishes; ClickSkip leaves it as it is.
    /// </summary>
    public Text textButtonSkip;
    public Text textReportcBattle;

	void Start () {
        textNameAttcker.text = AppManager.instance.CharacterObject.Name;
        // Reads the static battleObject, which must already hold the defensor.
        textNameDefensor.text = BattleScript.battleObject.Defensor.Name;
        
        // The coroutine is started by name so ClickSkip can stop it with StopCoroutine on the same
        // string.
        StopCoroutine("ShowBattleCoroutine");
        StartCoroutine("ShowBattleCoroutine");

        // Every scrollbar change, including those caused by new text, resets the value to 0 until
        // the listener is removed.
        scrollbar.onValueChanged.AddListener(SetFocusToBottom);
	}

    IEnumerator ShowBattleCoroutine() {
        // With n attacks the replay takes n seconds: the wait comes before each entry, so even the
        // first appears after one second.
        int count = BattleScript.battleObject.AttackObjects.Count;
        WaitForSeconds waitForSeconds = new WaitForSeconds(1f);

        for (int i = 0; i < count; i++) {
            yield return waitForSeconds;

            // Text is only appended, so the report grows with every attack; two newlines separate
            // entries.
            textReportcBattle.text += (BattleScript.battleObject.AttackObjects[i].Description + "\n\n");

            // PlayerAttack picks which side is hit: true damages panelDefensor, false
            // panelAttacker.
            if (BattleScript.battleObject.AttackObjects[i].PlayerAttack)
            {
                //Set inicial bar values of desensor(opponent)
                hpDefensorFilled.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].DefensorAtualHp / BattleScript.battleObject.AttackObjects[i].DefensorMaxHp, 0f, 1f), hpDefensorFilled.transform.localScale.y, hpDefensorFilled.transform.localScale.z);
                hpDefensorBefore.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].DefensorBeforeHp / BattleScript.battleObject.AttackObjects[i].DefensorMaxHp, 0f, 1f), hpDefensorBefore.transform.localScale.y, hpDefensorBefore.transform.localScale.z);

                //Set inicial bar values of attacker(Player)
                hpAttackerFilled.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].AttackerAtualHp / BattleScript.battleObject.AttackObjects[i].AttackerMaxHp, 0f, 1f), hpAttackerFilled.transform.localScale.y, hpAttackerFilled.transform.localScale.z);
                hpAttackerBefore.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].AttackerBeforeHp / BattleScript.battleObject.AttackObjects[i].AttackerMaxHp, 0f, 1f), hpAttackerBefore.transform.localScale.y, hpAttackerBefore.transform.localScale.z);

                this.CreateDamageAnimation(panelDefensor, BattleScript.battleObject.AttackObjects[i].Damage);
            }
            else {
                // The fields swap here: the record's Attacker values drive the defensor bars and
                // its Defensor values the attacker bars.
                hpDefensorFilled.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].AttackerAtualHp / BattleScript.battleObject.AttackObjects[i].AttackerMaxHp, 0f, 1f), hpDefensorFilled.transform.localScale.y, hpDefensorFilled.transform.localScale.z);
                hpDefensorBefore.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].AttackerBeforeHp / BattleScript.battleObject.AttackObjects[i].AttackerMaxHp, 0f, 1f), hpDefensorBefore.transform.localScale.y, hpDefensorBefore.transform.localScale.z);

                hpAttackerFilled.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].DefensorAtualHp / BattleScript.battleObject.AttackObjects[i].DefensorMaxHp, 0f, 1f), hpAttackerFilled.transform.localScale.y, hpAttackerFilled.transform.localScale.z);
                hpAttackerBefore.transform.localScale = new Vector3(Mathf.Clamp(BattleScript.battleObject.AttackObjects[i].DefensorBeforeHp / BattleScript.battleObject.AttackObjects[i].DefensorMaxHp, 0f, 1f), hpAttackerBefore.transform.localScale.y, hpAttackerBefore.transform.localScale.z);

                this.CreateDamageAnimation(panelAttacker, BattleScript.battleObject.AttackObjects[i].Damage);
            }
        }

        // Reached only if the replay runs to the end; a skip stops the coroutine before this line.
        textButtonSkip.text = "Ok";
        StartCoroutine("SetFocusToBottomCoroutine");
    }

    IEnumerator SetFocusToBottomCoroutine() {
        // Waits one second, then stops the snapping and sets the value to 0 once, leaving the
        // player free to scroll.
        yield return new WaitForSeconds(1f);
        scrollbar.onValueChanged.RemoveListener(SetFocusToBottom);
        scrollbar.value = 0f;
    }

    private void CreateDamageAnimation(GameObject panel, float damage) {   
        GameObject gameObjectText = Instantiate(textDamageAnimPrefab);
        // The cast truncates toward zero, so 12.9 damage shows as "-12" and 0.5 as "-0".
        gameObjectText.GetComponent<Text>().text = "-" + (int)damage;
        gameObjectText.GetComponent<RectTransform>().SetParent(panel.transform, false);
    }

    /// <summary>
    /// Stops the replay wherever it is; bars and report keep the state of the last attack shown, and
    /// the report no longer snaps to the bottom.
    /// </summary>
    public void ClickSkip() {
        StopCoroutine("ShowBattleCoroutine");
        scrollbar.onValueChanged.RemoveListener(SetFocusToBottom);
        ShowResultBattle();
    }

    private void ShowResultBattle() {
        // The panel is shown for any from_screen value; values other than the three cases leave it
        // without rows or a result image.
        panelShowItensConquered.SetActive(true);
        switch (BattleScript.from_screen) {
            case GameObjectUtil.FROM_SCREEN.QUEST:
                this.ShowItensConqueredQuest();
                break;
            case GameObjectUtil.FROM_SCREEN.PVP:
                this.ShowScoreConqueredPvp();
                break;
            case GameObjectUtil.FROM_SCREEN.BOSS:
                this.ShowItensConqueredBoss();
                break;
        }
    }

    private void ShowScoreConqueredPvp() {
        GameObject panelInfoItem = null;

        panelInfoItem = Instantiate(panelScoreItemPrefab);
        // ScorePoints is shown as given, colored green on a win and red on a loss, with the
        // matching result image.
        panelInfoItem.GetComponentInChildren<Text>().text = BattleScript.battleObject.ScorePoints.ToString();
        if (BattleScript.battleObject.Won) {
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[0];
            panelInfoItem.GetComponentInChildren<Text>().color = Color.green;
        }
        else {
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[1];
            panelInfoItem.GetComponentInChildren<Text>().color = Color.red;
        }
        panelInfoItem.GetComponent<RectTransform>().SetParent(contentGainsItems.transform, false);
    }

    private void ShowItensConqueredQuest() {

        GameObject panelInfoItem = null;

        if (BattleScript.battleObject.Won)
        {
            //IMAGEM DE VITORIA
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[0];

            //MOSTRAR ITENS
            panelInfoItem = Instantiate(panelExpItemPrefab);
            // Bonus exp is appended only when positive: Exp 50 with BonusExp 10 reads "50+10", and
            // with BonusExp 0 just "50".
            panelInfoItem.GetComponentInChildren<Text>().text = BattleScript.battleObject.CharacterQuestObject.Exp.ToString() + 
                ((BattleScript.battleObject.BonusExp <= 0) ? string.Empty : "+" + BattleScript.battleObject.BonusExp);
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            panelInfoItem = Instantiate(panelGoldItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = BattleScript.battleObject.CharacterQuestObject.Gold.ToString();
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            //Methrial
            for (int i = 0; i < battleObject.CharacterItemMaterialObjects.Count; i++)
            {
                // One row per material, then per equipment and per card; these lists are
                // dereferenced without a null check, so a win needs all three non-null.
                panelInfoItem = Instantiate(panelMaterialItemPrefab);
                panelInfoItem.GetComponent<PanelMaterialItemPrefabScript>().characterItemMaterialObject = battleObject.CharacterItemMaterialObjects[i];
                panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
            }

            //Equipments
            for (int i = 0; i < battleObject.CharacterItemEquipmentObjects.Count; i++)
            {
                panelInfoItem = Instantiate(panelEquipmentItemPrefab);
                panelInfoItem.GetComponent<PanelEquipmentItemPrefabScript>().characterItemEquipmentObject = battleObject.CharacterItemEquipmentObjects[i];
                panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
            }

            //Cards
            for (int i = 0; i < BattleScript.battleObject.ItemCardObjects.Count; i++) {
                panelInfoItem = Instantiate(panelCardItemPrefab);
                panelInfoItem.GetComponent<PanelCardItemPrefabScript>().itemCardObject = BattleScript.battleObject.ItemCardObjects[i];
                panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
            }
        }
        else
        {
            //IMAGEM DE DERROTA
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[1];

            //MOSTRAR ITENS
            panelInfoItem = Instantiate(panelExpItemPrefab);
            // A defeat shows 0 exp and 0 gold and no item rows, whatever the battle object holds.
            panelInfoItem.GetComponentInChildren<Text>().text = "0";
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            panelInfoItem = Instantiate(panelGoldItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = "0";
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
        }
    }

    /// <summary>
    /// Same layout as the quest result, but exp and gold come from the boss object, no bonus is
    /// added and no material rows are shown.
    /// </summary>
    private void ShowItensConqueredBoss()
    {
        GameObject panelInfoItem = null;
        if (BattleScript.battleObject.Won)
        {
            //IMAGEM DE VITORIA
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[0];

            //MOSTRAR ITENS
            panelInfoItem = Instantiate(panelExpItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = BattleScript.battleObject.CharacterBossObject.BossObject.Exp.ToString();
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            panelInfoItem = Instantiate(panelGoldItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = BattleScript.battleObject.CharacterBossObject.BossObject.Gold.ToString();
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            //Equipments
            for (int i = 0; i < battleObject.CharacterItemEquipmentObjects.Count; i++)
            {
                panelInfoItem = Instantiate(panelEquipmentItemPrefab);
                panelInfoItem.GetComponent<PanelEquipmentItemPrefabScript>().characterItemEquipmentObject = battleObject.CharacterItemEquipmentObjects[i];
                panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
            }

            //Cards
            for (int i = 0; i < BattleScript.battleObject.ItemCardObjects.Count; i++)
            {
                panelInfoItem = Instantiate(panelCardItemPrefab);
                panelInfoItem.GetComponent<PanelCardItemPrefabScript>().itemCardObject = BattleScript.battleObject.ItemCardObjects[i];
                panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
            }
        }
        else
        {
            //IMAGEM DE DERROTA
            panelResultBattle.GetComponent<Image>().sprite = this.sprite[1];

            //MOSTRAR ITENS
            panelInfoItem = Instantiate(panelExpItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = "0";
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);

            panelInfoItem = Instantiate(panelGoldItemPrefab);
            panelInfoItem.GetComponentInChildren<Text>().text = "0";
            panelInfoItem.GetComponent<RectTransform>().SetParent(this.contentGainsItems.transform, false);
        }
    }

    /// <summary>
    /// Returns to the scene the battle came from; any other from_screen value falls back to the
    /// character profile.
    /// </summary>
    public void ClickOk() {
        switch (BattleScript.from_screen)
        {
            case GameObjectUtil.FROM_SCREEN.QUEST:
                SceneUtil.LoadQuest();
                break;
            case GameObjectUtil.FROM_SCREEN.PVP:
                SceneUtil.LoadPvpScene();
                break;
            case GameObjectUtil.FROM_SCREEN.BOSS:
                SceneUtil.LoadBossScene();
                break;
            default:
                SceneUtil.LoadCharacterProfileScene(true);
                break;
        }
    }

    /// <summary>
    /// The value argument is ignored; any change sets the scrollbar back to 0.
    /// </summary>
    public void SetFocusToBottom(float value) {
        scrollbar.value = 0f;
    }
}
