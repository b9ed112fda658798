/*
 * Runs the character's main profile screen. It shows level, experience and an energy bar with a
 * recovery countdown, shows the action buttons for the character's profession, loads a stats panel
 * on demand, and sends the other buttons to their scenes. On start it opens the tutorial once,
 * then LoadData optionally asks the server for a fresh profile before reading
 * AppManager.instance.CharacterObject. UpdateEnergyOvertime polls the server for energy and ticks
 * the countdown every second. The static refreshProfile flag is shared across scene loads, and
 * LoadDataCoroutine clears it when it uses it. ClickQuest gates the quest scene on the last energy
 * value the server reported.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterProfileScript : MonoBehaviour 
{
    public Text textLevel;
    public Text textEnergy;
    public Text textExp;
    public Text textName;
    public Text _textGenderValue;
    public Text _textRaceValue;
    public Text _textClassValue;
    public Text _textProfessionValue;
    public Text _textStrengthValue;
    public Text _textAgilityValue;
    public Text _textIntelligenceValue;
    public Text _textHpValue;
    public Text _textArmorValue;
    public Text _textMagicArmorValue;
    public Text _textDamageValue;
    public Text _textEvadeChanceValue;
    public Text _textChanceBlockValue;
    public Text _textCriticalMultiplierValue;
    public Text _textCriticalChanceValue;

    public Image imageEnergy;
    public Image imageExp;

    public Button btnExplore;
    public Button btnCraft;
    public Button btnRefine;
    public Button btnMine;

    public GameObject panelMenu;
    public GameObject panelStat;

    private CharacterObject characterObject;
    public GameObject canvas;
    [HideInInspector]
    public static bool refreshProfile;
    float actualTime;
    /// <summary>
    /// Energy as last reported by GetEnergyTime. It stays 0 until that request returns, and
    /// ClickQuest compares it against the quest cost.
    /// </summary>
    private float _energyMin;

    void Start()
    {
        VerifyTutorial();
        LoadData();
        UpdateEnergyOvertime();
    }

    void Update()
    {
        actualTime += Time.deltaTime;
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(CharacterProfileScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.PROFILE, canvas);
            PlayerPrefs.SetString(typeof(CharacterProfileScript).ToString(), "s");
        }
    }

    private void ShowButtonsOfProfession()
    {
        // Only one of three professions is matched. For any other profession, the four buttons
        // keep the visibility they have in the scene.
        if (this.characterObject.CharacterProfessionObject.ProfessionObject.IsBlacksmith())
        {
            SetVisibleButtons(true, true, false, false);
        }
        else if (this.characterObject.CharacterProfessionObject.ProfessionObject.IsAdventure())
        {
            SetVisibleButtons(false, false, true, false);
        }
        else if (this.characterObject.CharacterProfessionObject.ProfessionObject.IsMiner())
        {
            SetVisibleButtons(false, false, false, true);
        }
    }

    private void SetVisibleButtons(bool refine, bool craft, bool explore, bool mine)
    {
        this.btnRefine.gameObject.SetActive(refine);
        this.btnCraft.gameObject.SetActive(craft);
        this.btnExplore.gameObject.SetActive(explore);
        this.btnMine.gameObject.SetActive(mine);
    }

    private void LoadData()
    {
        // Stopping by name first ensures only one load runs at a time. Stopping only works because
        // the coroutine is started by its string name.
        StopCoroutine("LoadDataCoroutine");
        StartCoroutine("LoadDataCoroutine");
    }

    IEnumerator LoadDataCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        if (refreshProfile)
        {
            // The flag is cleared before the request is sent, so a failed refresh is not retried
            // on the next load.
            refreshProfile = false;

            WWW www = new CharacterObjectWebservice().RefreshProfile();
            yield return www;

            RESULTWebserviceObject result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
            // A null result shows a connection message, but the fields below are still filled from
            // the cached CharacterObject.
            if (result != null)
                AppManager.instance.RefreshProfile(result);
            else
                AppManager.instance.ShowMessage(canvas, MessagesUtil.FAIL_CONNECT_SERVER);
        }

        this.characterObject = AppManager.instance.CharacterObject;
        this.textLevel.text = this.characterObject.Level.ToString();
        this.textName.text = this.characterObject.Name;
        this.textExp.text = string.Format("{0} - {1}", this.characterObject.ExpMin, this.characterObject.ExpMax);
        // Only the x scale changes, set to the ratio ExpMin / ExpMax. The y and z scales are kept.
        this.imageExp.rectTransform.localScale = new Vector3(this.characterObject.ExpMin / this.characterObject.ExpMax, this.imageExp.rectTransform.localScale.y, this.imageExp.rectTransform.localScale.z);
        this.ShowButtonsOfProfession();
        AppManager.instance.StopLoadingAnimation();
    }

    private void UpdateEnergyOvertime()
    {
        // Stop-then-start by name means a new call replaces any countdown that is already running.
        StopCoroutine("UpdateEnergyOvertimeCoroutine");
        StartCoroutine("UpdateEnergyOvertimeCoroutine");
    }

    IEnumerator UpdateEnergyOvertimeCoroutine()
    {
        WWW www = new CharacterObjectWebservice().GetEnergyTime();
        yield return www;
        // This response is deserialised straight into a CharacterObject, not into the
        // RESULTWebserviceObject wrapper used elsewhere.
        CharacterObject characterObj = (CharacterObject)JsonSerializer.Deserialize(typeof(CharacterObject), www.text);
        if (characterObj == null)
        {
            AppManager.instance.ShowMessage(canvas, MessagesUtil.FAIL_CONNECT_SERVER);
            yield break;
        }

        this._energyMin = characterObj.EnergyMin;
        
        // An energy value of 100 skips the countdown and only shows the static value and bar.
        if (this._energyMin != 100)
        {
            // The countdown runs locally: each tick shows the remaining time, subtracts 1000 and
            // waits one second, while _energyMin stays fixed. For example, 3500 shows 3500, 2500,
            // 1500 and 500, then ends at -500 after four ticks.
            while (characterObj.RemainingEnergyRecoverTime > 0)
            {
                this.textEnergy.text = string.Format("{0} - {1} ({2})", this._energyMin, characterObj.EnergyMax, TimeUtil.GetStringFormat_MINUTE(characterObj.RemainingEnergyRecoverTime));
                this.imageEnergy.rectTransform.localScale = new Vector3(this._energyMin / characterObj.EnergyMax, this.imageEnergy.rectTransform.localScale.y, this.imageEnergy.rectTransform.localScale.z);
                characterObj.RemainingEnergyRecoverTime -= 1000;
                yield return new WaitForSeconds(1.0f);
            }

            // Stopping by name also ends this run, and the new run asks the server for fresh
            // energy and time. This repeats until the server reports 100.
            UpdateEnergyOvertime();
        }
        else
        {
            this.textEnergy.text = string.Format("{0} - {1}", this._energyMin, characterObj.EnergyMax);
            this.imageEnergy.rectTransform.localScale = new Vector3(this._energyMin / characterObj.EnergyMax, this.imageEnergy.rectTransform.localScale.y, this.imageEnergy.rectTransform.localScale.z);
        }
    }

    public void ClickMenu()
    {
        this.panelMenu.SetActive(true);
        this.panelStat.SetActive(false);
    }

    public void ClickStats()
    {
        // The restart pattern keeps only one stats request running if the button is tapped
        // repeatedly.
        StopCoroutine("GetStats");
        StartCoroutine("GetStats");
    }

    IEnumerator GetStats()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // Stats are fetched fresh from the server by user id and the current character's id, not
        // taken from the cached object.
        WWW www = new CharacterObjectWebservice().Get(AppManager.instance.UserId, AppManager.instance.CharacterObject.Id);
        yield return www;

        CharacterObject characterObject = (CharacterObject)JsonSerializer.Deserialize(typeof(CharacterObject), www.text);
        // On failure the menu panel stays visible and the stat texts keep their earlier values.
        if (characterObject == null)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, MessagesUtil.FAIL_CONNECT_SERVER);
            yield break;
        }

        this._textGenderValue.text = "Gender: " + characterObject.GenderObject.Name;
        this._textRaceValue.text = "Race: " + characterObject.RaceObject.Name;
        this._textClassValue.text = "Class: " + characterObject.ClassObject.Name;
        this._textProfessionValue.text = "Profession: " + characterObject.CharacterProfessionObject.ProfessionObject.Name;
        this._textStrengthValue.text = characterObject.Strength.ToString();
        this._textAgilityValue.text = characterObject.Agility.ToString();
        this._textIntelligenceValue.text = characterObject.Intelligence.ToString();
        this._textHpValue.text = characterObject.Hp.ToString();
        this._textArmorValue.text = characterObject.Armor.ToString();
        this._textMagicArmorValue.text = characterObject.MagicArmor.ToString();
        this._textDamageValue.text = characterObject.Dmg.ToString();
        this._textEvadeChanceValue.text = characterObject.EvadeChance.ToString() + "%";
        this._textChanceBlockValue.text = characterObject.BlockChance.ToString() + "%";
        this._textCriticalChanceValue.text = characterObject.CriticalChance.ToString() + "%";
        this._textCriticalMultiplierValue.text = "x" + characterObject.CriticalMultiplier.ToString();

        // The stats panel replaces the menu panel, and ClickMenu switches them back.
        this.panelStat.SetActive(true);
        this.panelMenu.SetActive(false);
        AppManager.instance.StopLoadingAnimation();
    }

    public void ClickInventory()
    {
        SceneUtil.LoadInventoryScene();
    }

    public void ClickQuest()
    {
        // Uses the energy value last fetched without asking the server again. Before the first
        // energy response, _energyMin is 0.
        if (_energyMin >= GameObjectUtil.COST_ENERGY_QUEST)
            SceneUtil.LoadQuest();
        else
            AppManager.instance.ShowMessage(canvas, MessagesUtil.INSUFFICIENT_ENERGY);
    }

    public void ClickLogoff()
    {
        // The character is logged off before the selection scene loads.
        AppManager.instance.LogoffCharacter();
        SceneUtil.LoadCharacterSelectionScene();
    }

    public void ClickCrystalShop()
    {
        SceneUtil.LoadCrystalShopScene();
    }

    public void ClickBoss()
    {
        SceneUtil.LoadBossScene();
    }

    public void ClickMerchant()
    {
        SceneUtil.LoadMerchantScene();
    }

    public void ClickPvp()
    {
        SceneUtil.LoadPvpScene();
    }

    public void ClickAuction()
    {
        SceneUtil.LoadAuctionScene();
    }

    public void ClickSkills()
    {
        SceneUtil.LoadSkillsScene();
    }

    public void ClickExplore()
    {
        SceneUtil.LoadExploreScene();
    }

    public void ClickCraft()
    {
        SceneUtil.LoadCraftScene();
    }

    public void ClickRefine()
    {
        SceneUtil.LoadRefineScene();
    }

    public void ClickMine()
    {
        SceneUtil.LoadMineScene();
    }

    public void ClickAchievement()
    {
        SceneUtil.LoadAchievementScene();
    }

    public void ClickTaberna()
    {
        SceneUtil.LoadTavernaScene();
    }

    public void ClickBlacksmith()
    {
        SceneUtil.LoadBlacksmithScene();
    }

    public void ClickMessage()
    {
        SceneUtil.LoadMessage();
    }

    public void ClickHistory()
    {
        SceneUtil.LoadHistory();
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.PROFILE, canvas);
    }
}
