/*
 * Runs a screen that shows blacksmith character professions in two panels: a general list and a
 * favourites list. On start it opens the tutorial once, then a coroutine fetches both lists from a
 * web service, keeps them in the two private list fields and rebuilds each panel with one prefab
 * item per entry. Adding a favourite by name sends a similar request and redraws whichever lists
 * the response carries. AddFavoriteCharacterProfession and RemoveFavoriteCharacterProfession move
 * an entry between the two lists locally, so both lists must already be loaded. The tab buttons
 * switch which panel and refresh button are visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BlacksmithScript : MonoBehaviour
{
    public GameObject panelItemBlacksmithPrefab;
    public GameObject panelAddBlacksmith;
    public GameObject panelFavorite;
    public GameObject panelBlacksmith;
    public GameObject contentBlacksmithList;
    public GameObject contentFavoriteList;
    public GameObject panelMain;
    public GameObject canvas;
    public InputField inputFieldUsername;
    public Button buttonRefresh;

    /// <summary>
    /// Null until a response includes this list. Each response that includes it replaces the whole
    /// list, not merges into it.
    /// </summary>
    private List<CharacterProfessionObject> characterProfessionObjects;
    private List<CharacterProfessionObject> characterProfessionObjectsFavoriteBlacksmith;

    void Start()
    {
        VerifyTutorial();
        LoadListBlacksmith();
    }

    private void VerifyTutorial()
    {
        // The key is the class's type name, and any non-empty stored value marks the tutorial as
        // seen. The tutorial therefore opens automatically only until "s" has been saved under
        // that key.
        if (PlayerPrefs.GetString(typeof(BlacksmithScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.BLACKSMITH, canvas);
            PlayerPrefs.SetString(typeof(BlacksmithScript).ToString(), "s");
        }
    }

    private void LoadListBlacksmith()
    {
        // ClickRefresh also calls this. Each call starts a new coroutine without stopping one that
        // is still waiting on its request.
        StartCoroutine("LoadListBlacksmithCoroutine");
    }

    IEnumerator LoadListBlacksmithCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        WWW www = new CharacterProfessionObjectWebservice().GetBlacksmiths();
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        // On an error the lists and panels keep their earlier contents.
        if (resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(panelMain, resultWebserviceObject.Message);
        }
        else
        {
            // Each list is replaced and redrawn only if the response carries it. A list the
            // response omits keeps its previous data and panel.
            if (resultWebserviceObject.CharacterProfessionObjects != null)
            {
                this.characterProfessionObjects = resultWebserviceObject.CharacterProfessionObjects;
                LoadBlacksmithsList();
            }
            if (resultWebserviceObject.CharacterProfessionObjectsFavoriteBlacksmith != null)
            {
                this.characterProfessionObjectsFavoriteBlacksmith = resultWebserviceObject.CharacterProfessionObjectsFavoriteBlacksmith;
                LoadFavoriteBlacksmithList();
            }
        }
        // Runs after both branches, so the loading animation stops on success as well as on error.
        AppManager.instance.StopLoadingAnimation();
    }

    private void LoadFavoriteBlacksmithList()
    {
        // Existing children are removed first, so a redraw does not duplicate items. For example,
        // three favourites always give exactly three items.
        GameObjectUtil.CleanItemsPanel(this.contentFavoriteList);
        GameObject panelItemBlacksmith = null;
        for (int i = 0; i < this.characterProfessionObjectsFavoriteBlacksmith.Count; i++)
        {
            panelItemBlacksmith = Instantiate(this.panelItemBlacksmithPrefab);
            // Each item gets its entry plus a flag marking it as a favourite-panel item.
            // LoadBlacksmithsList sets the same flag to false.
            panelItemBlacksmith.GetComponent<PanelItemBlacksmithPrefabScript>().characterProfessionObject = this.characterProfessionObjectsFavoriteBlacksmith[i];
            panelItemBlacksmith.GetComponent<PanelItemBlacksmithPrefabScript>().isFavoriteTab = true;
            // With worldPositionStays false, the item keeps the prefab's local layout values under
            // the content panel.
            panelItemBlacksmith.GetComponent<RectTransform>().SetParent(this.contentFavoriteList.transform, false);
        }
    }

    private void LoadBlacksmithsList()
    {
        GameObjectUtil.CleanItemsPanel(this.contentBlacksmithList);
        GameObject panelItemBlacksmith = null;
        for (int i = 0; i < this.characterProfessionObjects.Count; i++)
        {
            panelItemBlacksmith = Instantiate(this.panelItemBlacksmithPrefab);
            panelItemBlacksmith.GetComponent<PanelItemBlacksmithPrefabScript>().characterProfessionObject = this.characterProfessionObjects[i];
            panelItemBlacksmith.GetComponent<PanelItemBlacksmithPrefabScript>().isFavoriteTab = false;
            panelItemBlacksmith.GetComponent<RectTransform>().SetParent(this.contentBlacksmithList.transform, false);
        }
    }

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void ClickRefresh()
    {
        LoadListBlacksmith();
    }

    public void ClickTabBlacksmith()
    {
        // The refresh button is shown only on the blacksmith tab and hidden on the favourites tab.
        this.SetVisibleTabs(true, false, true);
    }

    public void ClickTabFavorite()
    {
        this.SetVisibleTabs(false, true, false);
    }

    public void ClickOkAdd()
    {
        // An empty name field sends no request.
        if (!string.IsNullOrEmpty(this.inputFieldUsername.text))
        {
            StartCoroutine("AddByNameCoroutine");
        }
    }

    IEnumerator AddByNameCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        // Sends whatever text is in the field at the moment the coroutine starts.
        WWW www = new CharacterFavoriteBlacksmithWebservice().AddFavoriteByName(this.inputFieldUsername.text);
        yield return www;
        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
        if (resultWebserviceObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(panelMain, resultWebserviceObject.Message);
        }
        else
        {
            if (resultWebserviceObject.CharacterProfessionObjects != null)
            {
                this.characterProfessionObjects = resultWebserviceObject.CharacterProfessionObjects;
                LoadBlacksmithsList();
            }
            if (resultWebserviceObject.CharacterProfessionObjectsFavoriteBlacksmith != null)
            {
                this.characterProfessionObjectsFavoriteBlacksmith = resultWebserviceObject.CharacterProfessionObjectsFavoriteBlacksmith;
                LoadFavoriteBlacksmithList();
            }

            AppManager.instance.StopLoadingAnimation();
            // The message uses the field text before the next line clears it.
            AppManager.instance.ShowMessage(panelMain, "User " + this.inputFieldUsername.text + " added");
            this.inputFieldUsername.text = string.Empty;
        }
    }

    public void ClickAdd()
    {
        this.panelAddBlacksmith.SetActive(true);
    }

    public void ClickReturnPanelAdd()
    {
        this.panelAddBlacksmith.SetActive(false);
    }

    private void SetVisibleTabs(bool tabBlacksmith, bool favorite, bool btnRefresh)
    {
        this.panelBlacksmith.gameObject.SetActive(tabBlacksmith);
        this.panelFavorite.gameObject.SetActive(favorite);
        this.buttonRefresh.gameObject.SetActive(btnRefresh);
    }

    /// <summary>
    /// This only changes local data and makes no web call. If the entry is not in the general list,
    /// Remove returns false but the entry is still appended to favourites. Both panels are then
    /// rebuilt from the lists.
    /// </summary>
    public void AddFavoriteCharacterProfession(CharacterProfessionObject charProf)
    {
        this.characterProfessionObjects.Remove(charProf);
        this.characterProfessionObjectsFavoriteBlacksmith.Add(charProf);

        LoadBlacksmithsList();
        LoadFavoriteBlacksmithList();
    }

    /// <summary>
    /// Moves the entry from favourites back to the blacksmith list and redraws both panels.
    /// </summary>
    public void RemoveFavoriteCharacterProfession(CharacterProfessionObject charProf)
    {
        // As with adding, an entry missing from favourites is still appended to the general list.
        this.characterProfessionObjectsFavoriteBlacksmith.Remove(charProf);
        this.characterProfessionObjects.Add(charProf);

        LoadBlacksmithsList();
        LoadFavoriteBlacksmithList();
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.BLACKSMITH, canvas);
    }
}
