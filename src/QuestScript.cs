/*
 * Loads the character's quests on start and shows one chooser item per quest under
 * panelQuestChooserContent, with the loading animation covering the request. A tutorial opens the
 * first time the scene starts, tracked by a PlayerPrefs key named after the class. A button can
 * reopen the tutorial, and another returns to the character profile scene.
 */
using UnityEngine;
using System.Collections;

public class QuestScript : MonoBehaviour
{
    public GameObject panelQuestChooserItemPrefab;
    public GameObject panelQuestChooserContent;
    public GameObject canvas;

    // Use this for initialization
    void Start()
    {
        // StartCoroutine runs the coroutine up to its first yield, so the loading animation starts
        // before VerifyTutorialQuest can open the tutorial.
        StartCoroutine(GetQuestsCoroutine());
        VerifyTutorialQuest();
    }

    private IEnumerator GetQuestsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        WWW www = new CharacterQuestObjectWebservice().Get();
        yield return www;

        System.Collections.Generic.List<CharacterQuestObject> characterQuestObjects = (System.Collections.Generic.List<CharacterQuestObject>)JsonSerializer.Deserialize(typeof(System.Collections.Generic.List<CharacterQuestObject>), www.text);
        GameObject panelQuestChooserItem = null;
        // A failed request or a reply that is no list gives null, and no quests are shown.
        if (characterQuestObjects != null)
        {
            for (int i = 0; i < characterQuestObjects.Count; i++)
            {
                panelQuestChooserItem = Instantiate(panelQuestChooserItemPrefab);
                // Each item gets its quest object before it is parented under the content panel.
                // Items follow reply order.
                panelQuestChooserItem.GetComponent<PanelQuestChooserItemScript>().characterQuestObject = characterQuestObjects[i];
                panelQuestChooserItem.GetComponent<RectTransform>().SetParent(panelQuestChooserContent.transform, false);
            }
        }

        AppManager.instance.StopLoadingAnimation();
    }

    private void VerifyTutorialQuest()
    {
        // The tutorial opens only when no PlayerPrefs value exists under the class's type name.
        // The marker stored next stops it from opening automatically again.
        if (PlayerPrefs.GetString(typeof(QuestScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.QUEST, canvas);
            PlayerPrefs.SetString(typeof(QuestScript).ToString(), "s");
        }
    }

    public void ClickTutorialQuest()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.QUEST, canvas);
    }

    public void MenuClick()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }
}
