/*
 * A row for one blacksmith in the blacksmith list. It shows the character name, profession level,
 * rank, and refine and craft prices, and it offers a select button plus either an add-favorite or
 * a remove-favorite button. Selecting opens the craft-or-refine choice panel under PanelMain with
 * this blacksmith's profession record. Favorite changes go to a web service and, on success, are
 * passed to the BlacksmithScript on the main camera.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelItemBlacksmithPrefabScript : MonoBehaviour
{
    public GameObject buttonFavorite;
    public GameObject buttonRemove;
    public GameObject panelActionsBlacksmithPrefab;
    public GameObject panelSelectActionPrefab;
    public Text textNamePlayer;
    public Text textLevelProfession;
    public Text textRanking;
    public Text textPriceToRefine;
    public Text textPriceToCraft;

    /// <summary>
    /// This is true on the favorites tab, where only the remove button shows; otherwise only the
    /// add button shows. It must be set before Start.
    /// </summary>
    [HideInInspector]
    public bool isFavoriteTab;

    /// <summary>
    /// Set by the code that creates the row, before Start, which reads it to fill every label.
    /// </summary>
    [HideInInspector]
    public CharacterProfessionObject characterProfessionObject;

    private GameObject _canvas;
    private GameObject _panelMain;

    void Start()
    {
        _canvas = GameObject.FindWithTag("TagCanvas");
        _panelMain = GameObject.Find("PanelMain");

        textNamePlayer.text = characterProfessionObject.CharacterName;
        textLevelProfession.text = "Level profession: " + characterProfessionObject.Level.ToString();
        textRanking.text = "Ranking: " + characterProfessionObject.Rank.ToString();
        textPriceToRefine.text = characterProfessionObject.RefineCost.ToString();
        textPriceToCraft.text = characterProfessionObject.CraftCost.ToString();

        buttonRemove.SetActive(isFavoriteTab);
        buttonFavorite.SetActive(!isFavoriteTab);
    }

    public void ClickSelect()
    {
        var panelSelectAction = Instantiate(panelSelectActionPrefab);

        panelSelectAction.GetComponent<PanelSelectActionPrefabScript>().characterProfessionObject = characterProfessionObject;

        panelSelectAction.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
    }

    public void ClickFavorite()
    {
        StartCoroutine("AddFavoriteCoroutine");
    }

    IEnumerator AddFavoriteCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        var www = new CharacterFavoriteBlacksmithWebservice().AddFavorite(characterProfessionObject.UserId,
        characterProfessionObject.CharacterId);

        yield return www;

        // A reply with Error set shows its message over PanelMain and leaves the main camera's
        // BlacksmithScript untouched.
        var result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        if (result.Error)
        {
            AppManager.instance.StopLoadingAnimation();

            AppManager.instance.ShowMessage(_panelMain, result.Message);
        }
        else
        {
            // BlacksmithScript is notified before the loading animation stops.
            Camera.main.gameObject.GetComponent<BlacksmithScript>().AddFavoriteCharacterProfession(characterProfessionObject);

            AppManager.instance.StopLoadingAnimation();
        }
    }

    public void ClickRemoveFavorite()
    {
        StartCoroutine("RemoveFavoriteCoroutine");
    }

    IEnumerator RemoveFavoriteCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);

        var www = new CharacterFavoriteBlacksmithWebservice().RemoveFavorite(characterProfessionObject.UserId,
        characterProfessionObject.CharacterId);

        yield return www;

        // This mirrors the add flow: an error shows its message, and success asks BlacksmithScript
        // to drop this record.
        var result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

        if (result.Error)
        {
            AppManager.instance.StopLoadingAnimation();

            AppManager.instance.ShowMessage(_panelMain, result.Message);
        }
        else
        {
            Camera.main.gameObject.GetComponent<BlacksmithScript>().RemoveFavoriteCharacterProfession(characterProfessionObject);

            AppManager.instance.StopLoadingAnimation();
        }
    }
}
