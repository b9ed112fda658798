/*
 * Drives the skill screen. Start shows the tutorial once, then a coroutine fetches skills and the
 * point count from the server. Active skills are sorted into strength, agility and intelligence
 * panels, passive skills into a scroll content, and learned active skills into "to use" panels
 * plus three slot images. Clearing a slot stores the slot number in slotClean and starts a
 * coroutine that posts it. On success that coroutine redraws only the used-skill panels and slot
 * images from the response. The tab handlers switch which of three panels is visible.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkillScript : MonoBehaviour
{
    public GameObject panelActiveSkills;
    public GameObject panelPassiveSkills;
    public GameObject contentPassiveSkills;
    public GameObject panelUsedSkills;
    public GameObject panelUseSkills;
    public GameObject panelStrength;
    public GameObject panelAgility;
    public GameObject panelIntelligence;
    public GameObject panelStrengthToUse;
    public GameObject panelAgilityToUse;
    public GameObject panelIntelligenceToUse;
    public GameObject panelSkillItemPrefab;
    public GameObject panelSkillToUseItemPrefab;
    public GameObject panelSkilOne;
    public GameObject panelSkillTwo;
    public GameObject panelSkillThree;

    public Text textPointsSkill;

    public Sprite emptySlotSkill;

    public GameObject canvas;
    [HideInInspector]
    int skillPoints;
    /// <summary>
    /// LoadSkillsUsed sets these for the three slots, and the clean handlers set them back to true
    /// as soon as a request starts, so a second tap on the same slot does nothing even if that
    /// request fails.
    /// </summary>
    bool isEmptySkillOne = true, isEmptySkillTwo = true, isEmptySkillThree = true;
    /// <summary>
    /// Slot number 1 to 3 read by CleanSlotCoroutine. StartCoroutine runs the routine up to its
    /// first yield at once, so the value is copied into the post before another click can change
    /// it.
    /// </summary>
    int slotClean;

    void Start()
    {
        VerifyTutorial();
        StartCoroutine("LoadSkillsCoroutine");
    }

    private void VerifyTutorial()
    {
        // The type name is the PlayerPrefs key, and any non-empty value marks the tutorial as
        // seen, so it opens automatically only on the first visit.
        if (PlayerPrefs.GetString(typeof(SkillScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.SKILL, canvas);
            PlayerPrefs.SetString(typeof(SkillScript).ToString(), "s");
        }
    }

    IEnumerator LoadSkillsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterSkillObjectWebservice().Get();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        // A null result means the response could not be deserialized and falls back to a generic
        // connection message. On failure skillPoints and the lists keep their earlier contents.
        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            skillPoints = resultWebserviceObject.SkillPoint;
            ShowSkillPoints();
            PopulateSkillList(resultWebserviceObject.SkillObjects, resultWebserviceObject.CharacterSkillObjects);
        }
        AppManager.instance.StopLoadingAnimation();
    }

    private void ShowSkillPoints()
    {
        // The wording follows the count: 1 gives "You have 1 skill point to use", 3 gives "You
        // have 3 skills points to use", and 0 or below hides the label.
        if (skillPoints > 0)
        {
            string text = "You have " + skillPoints;
            if(skillPoints > 1)
            {
                text += " skills points to use";
            }
            else
            {
                text += " skill point to use";
            }
            textPointsSkill.gameObject.SetActive(true);
            textPointsSkill.text = text;
        }
        else
        {
            textPointsSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every skill gets a list item that holds the full owned-skill list. Active skills go to their
    /// attribute panel, and the ones the character owns are also collected for LoadSkillsUsed;
    /// passive skills go to the passive content. An active skill whose attribute id matches none of
    /// the three cases is spawned but never given a parent.
    /// </summary>
    public void PopulateSkillList(System.Collections.Generic.List<SkillObject> skillObjects, System.Collections.Generic.List<CharacterSkillObject> characterSkillObjects)
    {
        GameObjectUtil.CleanItemsPanel(panelStrength);
        GameObjectUtil.CleanItemsPanel(panelAgility);
        GameObjectUtil.CleanItemsPanel(panelIntelligence);
        GameObjectUtil.CleanItemsPanel(contentPassiveSkills);

        System.Collections.Generic.List<SkillObject> skillObjectsToUsing = new System.Collections.Generic.List<SkillObject>();
        GameObject spawnObject = null;
        for (int i = 0; i < skillObjects.Count; ++i)
        {
            spawnObject = Instantiate(panelSkillItemPrefab);
            spawnObject.GetComponent<PanelSkillItemPrefabScript>().skillObject = skillObjects[i];
            spawnObject.GetComponent<PanelSkillItemPrefabScript>().characterSkillObjects = characterSkillObjects;
            if(skillObjects[i].Active)
            {
                // Ownership is a match on skill id, so every owned entry must have a non-null
                // SkillObject.
                if(characterSkillObjects.Find(x => x.SkillObject.Id == skillObjects[i].Id) != null)
                {
                    skillObjectsToUsing.Add(skillObjects[i]);
                }
                switch(skillObjects[i].AttributeTypeId)
                {
                    case (int)AttributeObject.TYPE.STRENGTH:
                        spawnObject.GetComponent<RectTransform>().SetParent(panelStrength.transform, false);
                        break;
                    case (int)AttributeObject.TYPE.AGILITY:
                        spawnObject.GetComponent<RectTransform>().SetParent(panelAgility.transform, false);
                        break;
                    case (int)AttributeObject.TYPE.INTELLIGENCE:
                        spawnObject.GetComponent<RectTransform>().SetParent(panelIntelligence.transform, false);
                        break;
                }
            }
            else
            {
                spawnObject.GetComponent<RectTransform>().SetParent(contentPassiveSkills.transform, false);
            }
        }
        // LoadSkillsUsed checks Active and ownership again, so it also accepts the unfiltered
        // server list, as CleanSlotCoroutine passes it.
        LoadSkillsUsed(skillObjectsToUsing, characterSkillObjects);
    }

    IEnumerator LearnSkillCoroutine()
    {
        yield return null;
    }

    /// <summary>
    /// The active and passive tabs show the point label again, while the used-skills tab hides it.
    /// </summary>
    public void ClickActiveSkills()
    {
        SetVisiblePanels(true, false, false);
        ShowSkillPoints();
    }

    public void ClickPassiveSkills()
    {
        SetVisiblePanels(false, true, false);
        ShowSkillPoints();
    }

    public void ClickPanelUsedSkills()
    {
        SetVisiblePanels(false, false, true);
        textPointsSkill.gameObject.SetActive(false);
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    void SetVisiblePanels(bool active, bool passive, bool used)
    {
        panelActiveSkills.SetActive(active);
        panelPassiveSkills.SetActive(passive);
        panelUsedSkills.SetActive(used);
    }

    public void SetSkillPoints(int value)
    {
        skillPoints = value;
        ShowSkillPoints();
    }

    public int GetSkillPoints()
    {
        return skillPoints;
    }

    /// <summary>
    /// Rebuilds the "to use" panels and the three slot images from the given lists; each panel is
    /// shown only if at least one item lands in it.
    /// </summary>
    public void LoadSkillsUsed(System.Collections.Generic.List<SkillObject> skillObjects, System.Collections.Generic.List<CharacterSkillObject> characterSkillObjects)
    {
        GameObjectUtil.CleanItemsPanel(panelStrengthToUse);
        GameObjectUtil.CleanItemsPanel(panelAgilityToUse);
        GameObjectUtil.CleanItemsPanel(panelIntelligenceToUse);
        // Detaching takes the items queued for destruction off the panels now, so the childCount
        // checks below ignore them this frame.
        panelStrengthToUse.transform.DetachChildren();
        panelAgilityToUse.transform.DetachChildren();
        panelIntelligenceToUse.transform.DetachChildren();

        GameObject spawnObject = null;
        for (int i = 0; i < skillObjects.Count; ++i)
        {
            if(skillObjects[i].Active)
            {
                if(characterSkillObjects.Find(x => x.SkillObject.Id == skillObjects[i].Id) != null)
                {
                    spawnObject = Instantiate(panelSkillToUseItemPrefab);
                    spawnObject.GetComponent<PanelSkillToUseItemPrefabScript>().skillObject = skillObjects[i];
                    switch (skillObjects[i].AttributeTypeId)
                    {
                        case (int)AttributeObject.TYPE.STRENGTH:
                            spawnObject.GetComponent<RectTransform>().SetParent(panelStrengthToUse.transform, false);
                            break;
                        case (int)AttributeObject.TYPE.AGILITY:
                            spawnObject.GetComponent<RectTransform>().SetParent(panelAgilityToUse.transform, false);
                            break;
                        case (int)AttributeObject.TYPE.INTELLIGENCE:
                            spawnObject.GetComponent<RectTransform>().SetParent(panelIntelligenceToUse.transform, false);
                            break;
                    }
                }
            }
        }

        // Every slot is reset to the empty sprite first, so a slot missing from the new data shows
        // as empty.
        panelSkilOne.GetComponent<Image>().sprite = emptySlotSkill;
        panelSkillTwo.GetComponent<Image>().sprite = emptySlotSkill;
        panelSkillThree.GetComponent<Image>().sprite = emptySlotSkill;

        isEmptySkillOne = true;
        isEmptySkillTwo = true;
        isEmptySkillThree = true;
        for (int i = 0; i < characterSkillObjects.Count; i++)
        {
            // Slot 0 means learned but not equipped; values other than 1, 2 or 3 pass the switch
            // without effect.
            if (characterSkillObjects[i].Slot > 0)
            {
                // A skill missing from the local skill database fills its slot with no picture.
                SkillObjectResource skillObjectResource = AppManager.instance.skillObjectDatabase.Get(characterSkillObjects[i].SkillObject.Id);
                Sprite spriteSkillObject = skillObjectResource != null ? skillObjectResource.SkillImage : null;
                switch(characterSkillObjects[i].Slot)
                {
                    case 1:
                        panelSkilOne.GetComponent<Image>().sprite = spriteSkillObject;
                        isEmptySkillOne = false;
                        break;
                    case 2:
                        panelSkillTwo.GetComponent<Image>().sprite = spriteSkillObject;
                        isEmptySkillTwo = false;
                        break;
                    case 3:
                        panelSkillThree.GetComponent<Image>().sprite = spriteSkillObject;
                        isEmptySkillThree = false;
                        break;
                }
            }
        }

        // The old items were detached above, so childCount counts only the items just added.
        if(panelStrengthToUse.transform.childCount == 0)
        {
            panelStrengthToUse.SetActive(false);
        }
        else
        {
            panelStrengthToUse.SetActive(true);
        }

        if (panelAgilityToUse.transform.childCount == 0)
        {
            panelAgilityToUse.SetActive(false);
        }
        else
        {
            panelAgilityToUse.SetActive(true);
        }

        if (panelIntelligenceToUse.transform.childCount == 0)
        {
            panelIntelligenceToUse.SetActive(false);
        }
        else
        {
            panelIntelligenceToUse.SetActive(true);
        }
    }

    /// <summary>
    /// Each clean handler ignores a slot already marked empty; otherwise it records the slot,
    /// starts the post and marks the slot empty.
    /// </summary>
    public void ClickCleanSlotOne()
    {
        if(!isEmptySkillOne)
        {
            slotClean = 1;
            StartCoroutine("CleanSlotCoroutine");
            isEmptySkillOne = true;
        }
    }

    public void ClickCleanSlotTwo()
    {
        if (!isEmptySkillTwo)
        {
            slotClean = 2;
            StartCoroutine("CleanSlotCoroutine");
            isEmptySkillTwo = true;
        }
    }

    public void ClickCleanSlotThree()
    {
        if (!isEmptySkillThree)
        {
            slotClean = 3;
            StartCoroutine("CleanSlotCoroutine");
            isEmptySkillThree = true;
        }
    }

    /// <summary>
    /// Posts the user id, character id and slot to be cleared. On success it redraws only the used
    /// panels and slots; the main lists and skill points are not reloaded.
    /// </summary>
    IEnumerator CleanSlotCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        var postWebserviceObject = new POSTWebserviceObject
        {
            UserObject = new UserObject { Id = AppManager.instance.UserId },
            CharacterObject = new CharacterObject { Id = AppManager.instance.CharacterObject.Id },
            Slot = slotClean
        };

        var www = new CharacterSkillObjectWebservice().CleanSelect(postWebserviceObject);
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        if (resultWebserviceObject == null || resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, resultWebserviceObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : resultWebserviceObject.Message);
        }
        else
        {
            LoadSkillsUsed(resultWebserviceObject.SkillObjects, resultWebserviceObject.CharacterSkillObjects);
            AppManager.instance.StopLoadingAnimation();
        }
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.SKILL, canvas);
    }
}
