/*
 * Drives the PvP screen. On start it shows a one-time tutorial, then loads the player's own rank
 * and after it a list of opponents, each shown as an instantiated character panel under
 * contentDuel. Buttons switch between the duel list and a name search, open a ranking list
 * overlay, or return to the character profile scene. Each web request runs in a coroutine that
 * starts the loading animation, deserializes the JSON reply and rebuilds the children of the
 * target panel. Opponents are fetched only after GetHimselfCoroutine has set finishedGetHimself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PvpScript : MonoBehaviour
{
    public GameObject panelOptionsDuel;
    public GameObject panelSearchPlayer;
    public GameObject panelShowRankingList;
    public GameObject panelPvpCharacterPrefab;
    public GameObject textNotFoundCharacterPrefab;
    public Text textPositionCharacter;
    public GameObject contentDuel;
    public InputField inputFieldNameSearch;
    public GameObject panelSearchResult;
    public GameObject panelMain;
    public GameObject canvas;
    
    /// <summary>
    /// Set by GetHimselfCoroutine once the own rank request is answered; LoadPlayersDuelCoroutine
    /// polls it before fetching opponents. It is never reset, so later reloads do not wait.
    /// </summary>
    private bool finishedGetHimself;

    // Use this for initialization
    void Start()
    {
        VerifyTutorial();

        LoadPlayersDuel();
    }

    private void VerifyTutorial()
    {
        // The tutorial opens only when PlayerPrefs has no value under this class's type name.
        // Storing the non-empty marker afterwards makes later starts skip it, while ClickTutorial
        // still opens it on demand.
        if (PlayerPrefs.GetString(typeof(PvpScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.PVP, canvas);
            PlayerPrefs.SetString(typeof(PvpScript).ToString(), "s");
        }
    }

    public void ClickButtonDuel()
    {
        // Reloads the rank and the opponents each time, then shows the duel options and hides the
        // search panel.
        LoadPlayersDuel();
        SetVisibilitePanels(true, false);
    }

    public void ClickButtonSearch()
    {
        SetVisibilitePanels(false, true);
    }

    public void ClickButtonRanking()
    {
        // Each click instantiates a new ranking list panel under panelMain. The local variable
        // shadows the prefab field, so the field itself stays the prefab. Passing false to
        // SetParent keeps the prefab's local layout instead of its world position.
        GameObject panelShowRankingList = Instantiate(this.panelShowRankingList);
        panelShowRankingList.GetComponent<RectTransform>().SetParent(panelMain.transform, false);        
    }

    public void ClickMenuScene()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void ClickSearch()
    {
        if (IsValidNameSearch())
        {
            // StopAllCoroutines cancels an earlier search still waiting on its reply, and also any
            // rank or duel load on this component. Only the newest search then writes into
            // panelSearchResult.
            StopAllCoroutines();
            StartCoroutine("SearchPlayerCoroutine");
        }
    }

    private IEnumerator SearchPlayerCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        WWW www = new RankingObjectWebservice().Get(inputFieldNameSearch.text);
        yield return www;

        // An error reply is expected to carry Error and Message; the not-found prefab shows that
        // message, or the connection failure, instead of a character panel.
        RankingObject rankingObject = (RankingObject)JsonSerializer.Deserialize(typeof(RankingObject), www.text);
        // The old result is cleared only once the reply is in, so it stays visible while the
        // request runs.
        GameObjectUtil.CleanItemsPanel(panelSearchResult);

        GameObject searchResult = null;
        if (rankingObject == null || rankingObject.Error)
        {
            AppManager.instance.StopLoadingAnimation();
            searchResult = Instantiate(textNotFoundCharacterPrefab);
            searchResult.GetComponentInChildren<Text>().text = rankingObject == null ? MessagesUtil.FAIL_CONNECT_SERVER : rankingObject.Message;
            searchResult.GetComponent<RectTransform>().SetParent(panelSearchResult.transform, false);
        }
        else
        {
            searchResult = Instantiate(panelPvpCharacterPrefab);
            searchResult.GetComponent<PanelPvpCharacterScript>().rankingObject = rankingObject;
            searchResult.GetComponent<RectTransform>().SetParent(panelSearchResult.transform, false);
            // The loading animation is stopped in both branches: before the message in the error
            // branch and after the panel here.
            AppManager.instance.StopLoadingAnimation();
        }    
    }

    /// <summary>
    /// Checks stop at the first failure, and each failure writes its message into the search result
    /// panel through ShowMessageError. It returns true only for non-empty text that
    /// StringUtil.IsValidString accepts.
    /// </summary>
    private bool IsValidNameSearch()
    {
        if (string.IsNullOrEmpty(inputFieldNameSearch.text))
        {
            ShowMessageError(MessagesUtil.ERROR_NAME_CHARACTER_EMPTY);
            return false;
        }

        if (!StringUtil.IsValidString(inputFieldNameSearch.text))
        {
            ShowMessageError(MessagesUtil.ERROR_NAME_CHARACTER_INVALID);
            return false;
        }

        return true;
    }

    private void ShowMessageError(string msg)
    {
        // Clearing first makes the message replace earlier results instead of stacking below them.
        GameObjectUtil.CleanItemsPanel(panelSearchResult);
        GameObject textNotFoundCharacter = Instantiate(textNotFoundCharacterPrefab);
        textNotFoundCharacter.GetComponentInChildren<Text>().text = msg;
        textNotFoundCharacter.GetComponent<RectTransform>().SetParent(panelSearchResult.transform, false);
    }

    /// <summary>
    /// The two flags are independent, so each caller passes the full state it wants, such as true,
    /// false for the duel view.
    /// </summary>
    private void SetVisibilitePanels(bool optionsDuel, bool searchPlayer)
    {
        panelOptionsDuel.SetActive(optionsDuel);
        panelSearchPlayer.SetActive(searchPlayer);
    }

    private void LoadPlayersDuel()
    {
        // Both start in the same frame; the second waits on finishedGetHimself, so the own rank
        // loads before the opponent list.
        StartCoroutine("GetHimselfCoroutine");
        StartCoroutine("LoadPlayersDuelCoroutine");
    }

    private IEnumerator GetHimselfCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);

        WWW www = new RankingObjectWebservice().GetHimself();
        yield return www;

        RankingObject rankingObject = (RankingObject)JsonSerializer.Deserialize(typeof(RankingObject), www.text);
        if (rankingObject != null && !rankingObject.Error)
        {
            // Example: Rank 3 and Score 120 give "Ranking: 3º    Score: 120". On a failed or error
            // reply the label keeps its previous text.
            textPositionCharacter.text = "Ranking: "+ rankingObject.Rank.ToString() + "º    Score: "+ rankingObject.Score;
        }

        // Reached once the response arrives, failed or not; if the request never returns,
        // LoadPlayersDuelCoroutine keeps polling every half second.
        finishedGetHimself = true;       
    }

    private IEnumerator LoadPlayersDuelCoroutine()
    {
        while(!finishedGetHimself)
        {
            yield return new WaitForSeconds(.5f);
        }

        WWW www = new RankingObjectWebservice().Get();
        yield return www;

        // contentDuel is cleaned before the null check, so a failed request or a reply that is no
        // list leaves the duel list empty.
        System.Collections.Generic.List<RankingObject> rankingObjects = (System.Collections.Generic.List<RankingObject>)JsonSerializer.Deserialize(typeof(System.Collections.Generic.List<RankingObject>), www.text);
        GameObjectUtil.CleanItemsPanel(contentDuel);

        if (rankingObjects != null)
        {
            GameObject panelPvpCharacter = null;
            // One panel is created per entry, in reply order, and each gets its RankingObject
            // before parenting.
            for (int i = 0; i < rankingObjects.Count; i++)
            {
                panelPvpCharacter = Instantiate(panelPvpCharacterPrefab);
                panelPvpCharacter.GetComponent<PanelPvpCharacterScript>().rankingObject = rankingObjects[i];
                panelPvpCharacter.GetComponent<RectTransform>().SetParent(contentDuel.transform, false);
            }
        }

        // This also ends the loading animation that GetHimselfCoroutine started, since that
        // coroutine does not stop it.
        AppManager.instance.StopLoadingAnimation();
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.PVP, canvas);
    }
}
