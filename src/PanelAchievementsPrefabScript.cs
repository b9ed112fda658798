/*
 * Shows a paged list of quest or enemy achievements, chosen by typeAchievement before Start runs.
 * A coroutine fetches the full catalogue and the character's achievement records from a web
 * service and sets maxPosition to the catalogue size. LoadItemsQuest or LoadItemsEnemy then
 * rebuilds contentAchievements with one row for each catalogue entry in the current ten-item
 * window, passing each row its matching record or null. The arrow handlers shift the window and
 * re-render through ClickArrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel achievements prefab script.
/// </summary>
public class PanelAchievementsPrefabScript : MonoBehaviour {

    #region Attributes

    [HideInInspector]
    public GameObjectUtil.TYPE_ACHIEVEMENT typeAchievement;
    public GameObject panelAchievementsItemQuestPrefab, panelAchievementsItemEnemyPrefab;
    public Text textTitle;
    public GameObject contentAchievements;
    public Text textCountPages;
    public Button buttonLeft, buttonRight;
    private GameObject _canvas;
    private List<CharacterAchievementQuestObject> characterAchievementQuestObjects;
    private List<QuestObject> questObjects;
    private List<CharacterAchievementEnemyObject> characterAchievementEnemyObjects;
    private List<EnemyObject> enemyObjects;
    /// <summary>
    /// Count of the whole quest or enemy catalogue, not of the character's records; it bounds
    /// paging and the last row index.
    /// </summary>
    private int maxPosition;
    /// <summary>
    /// One-based inclusive window of ten rows, with 1..10 as page one and 11..20 as page two;
    /// countPages is the number shown in textCountPages.
    /// </summary>
    private int initialPosition = 1, finalPosition = 10, countPages = 1;

    #endregion

    #region Methods

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {
        _canvas = GameObject.FindWithTag("TagCanvas");
        textCountPages.text = countPages.ToString();

        switch (typeAchievement) {
            case GameObjectUtil.TYPE_ACHIEVEMENT.QUESTS:
                textTitle.text = "Achievements Quests";
                // The coroutine is started by its method name, so renaming it breaks this call
                // without a compile error.
                StartCoroutine("LoadAchievementsQuestsCoroutine");
                break;
            case GameObjectUtil.TYPE_ACHIEVEMENT.ENEMIES:
                textTitle.text = "Achievements Enemies";
                StartCoroutine("LoadAchievementsEnemiesCoroutine");
                break;
        }
    }

    /// <summary>
    /// Loads the achievements quests coroutine.
    /// </summary>
    /// <returns>The achievements quests coroutine.</returns>
    IEnumerator LoadAchievementsQuestsCoroutine() {
        AppManager.instance.StartLoadingAnimation(_canvas);

        WWW www = new CharacterAchievementQuestObjectWebservice().Get();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        characterAchievementQuestObjects = resultWebserviceObject.CharacterAchievementQuestObjects;
        questObjects = resultWebserviceObject.QuestObjects;
        // Paging counts every quest, achieved or not, so unachieved quests still take a row.
        maxPosition = questObjects.Count;

        LoadItemsQuest();

        AppManager.instance.StopLoadingAnimation();
    }

    /// <summary>
    /// Loads the items quest.
    /// </summary>
    void LoadItemsQuest() {
        // Converts the one-based window to zero-based indices. With 7 quests on page one, start is
        // 0 and end is Clamp(9, 0, 6) = 6, giving seven rows. With no quests, end is -1 and the
        // loop adds nothing.
        int startIndex = initialPosition - 1;
        int endIndex = Mathf.Clamp(finalPosition - 1, 0, maxPosition - 1);
        GameObject panelAchievementsItemQuest = null;

        GameObjectUtil.CleanItemsPanel(contentAchievements);

        CharacterAchievementQuestObject characterAchievementQuestObject = null;

        for (int i = startIndex; i <= endIndex; i++) {
            // Looks up the character's record for this catalogue entry by id; Find returns null
            // when there is none, and the row shows that as question marks.
            characterAchievementQuestObject = characterAchievementQuestObjects.Find(c => c.QuestObject.Id == questObjects[i].Id);

            panelAchievementsItemQuest = Instantiate(panelAchievementsItemQuestPrefab);
            // Assigned right after Instantiate, before the row's Start runs on a later frame, so
            // the row sees the record when it fills its labels.
            panelAchievementsItemQuest.GetComponent<PanelAchievementsItemQuestPrefabScript>().characterAchievementQuestObject = characterAchievementQuestObject;
            GameObjectUtil.SetParent(panelAchievementsItemQuest, contentAchievements);
        }
    }

    /// <summary>
    /// Loads the achievements enemies coroutine.
    /// </summary>
    /// <returns>The achievements enemies coroutine.</returns>
    IEnumerator LoadAchievementsEnemiesCoroutine() {
        AppManager.instance.StartLoadingAnimation(_canvas);

        WWW www = new CharacterAchievementEnemyWebservice().Get();
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        characterAchievementEnemyObjects = resultWebserviceObject.CharacterAchievementEnemyObjects;
        enemyObjects = resultWebserviceObject.EnemyObjects;
        // Same sequence as the quest coroutine, with the enemy catalogue setting the paging size.
        maxPosition = enemyObjects.Count;

        LoadItemsEnemy();

        AppManager.instance.StopLoadingAnimation();
    }

    /// <summary>
    /// Loads the items enemy.
    /// </summary>
    void LoadItemsEnemy() {
        int startIndex = initialPosition - 1;
        int endIndex = Mathf.Clamp(finalPosition - 1, 0, maxPosition - 1);
        GameObject panelAchievementsItemEnemy = null;

        GameObjectUtil.CleanItemsPanel(contentAchievements);

        CharacterAchievementEnemyObject characterAchievementEnemyObject = null;

        for (int i = startIndex; i <= endIndex; i++) {
            characterAchievementEnemyObject = characterAchievementEnemyObjects.Find(c => c.EnemyObject.Id == enemyObjects[i].Id);

            panelAchievementsItemEnemy = Instantiate(panelAchievementsItemEnemyPrefab);
            panelAchievementsItemEnemy.GetComponent<PanelAchievementsItemEnemyPrefabScript>().characterAchievementEnemyObject = characterAchievementEnemyObject;
            GameObjectUtil.SetParent(panelAchievementsItemEnemy, contentAchievements);
        }
    }

    /// <summary>
    /// Clicks the return.
    /// </summary>
    public void ClickReturn() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Clicks the arrow left.
    /// </summary>
    public void ClickArrowLeft() {
        // Steps the window back ten. With 25 items at 21..30, initial = Clamp(11, 1, 15) = 11 and
        // final = Clamp(20, 10, 25) = 20, so the page drops from 3 to 2. From 11..20 it returns to
        // 1..10 and page 1.
        initialPosition = Mathf.Clamp(initialPosition - 10, 1, maxPosition - 10);
        finalPosition = Mathf.Clamp(finalPosition - 10, 10, maxPosition);

        ClickArrow();

        if (initialPosition > 1)
            countPages--;
        else if (initialPosition == 1)
            countPages = 1;

        textCountPages.text = countPages.ToString();
    }

    /// <summary>
    /// Clicks the arrow right.
    /// </summary>
    public void ClickArrowRight() {
        // Stops on the last page: once the window's end reaches the catalogue size, there is
        // nothing further to show.
        if (finalPosition >= maxPosition)
            return;

        if (initialPosition + 10 > maxPosition)
            initialPosition = (initialPosition + 10) - maxPosition;
        else
            initialPosition += 10;

        // With 25 items, 1..10 becomes 11..20 (page 2) and then 21..30 (page 3). On that page the
        // loader clamps the last index to 24 and shows rows 21..25, and a further click returns at
        // the guard above.
        if (finalPosition < maxPosition) {
            finalPosition += 10;
            countPages++;
        }

        ClickArrow();
        textCountPages.text = countPages.ToString();
    }

    /// <summary>
    /// Clicks the arrow.
    /// </summary>
    void ClickArrow() {
        // Re-renders the current window with the loader for the active list type.
        switch (typeAchievement) {
            case GameObjectUtil.TYPE_ACHIEVEMENT.QUESTS:                
                LoadItemsQuest();
                break;
            case GameObjectUtil.TYPE_ACHIEVEMENT.ENEMIES:
                LoadItemsEnemy();
                break;
        }
    }

    #endregion
}
