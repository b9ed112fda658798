/*
 * Shows one of the top ranking rows with a background chosen by rank and, on click, loads that
 * character's details before opening a details panel. Start fills the row texts and sets the
 * background sprite. Click starts the loading animation, stops any earlier load, and runs three
 * webservice fetches together with WaitSecondsCoroutine. WaitSecondsCoroutine waits for all three,
 * then passes the character, its equipped items, its equipped card and the ranking entry to a
 * PanelShowDetailsCharacterScript parented under PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelPvpCharacterTopItemPrefabScript : MonoBehaviour
{
    public RankingObject rankingObject;

    public Text textNameCharacter;

    public Text textScore;

    public Text textLevelCharacter;

    public Text textRankingPosition;

    /// <summary>
    /// Backgrounds for rank 1, rank 2 and every other rank, chosen in Start.
    /// </summary>
    public Sprite pvpGoldPlayer;

    public Sprite pvpSilverPlayer;

    public Sprite pvpBronzePlayer;

    public GameObject panelShowDetailsCharacterPrefab;

    private GameObject _panelMain;

    /// <summary>
    /// Completion flags, one per fetch coroutine; WaitSecondsCoroutine waits for all three and
    /// clears them again before building the panel.
    /// </summary>
    private bool isLoadedCharacterInfo;

    private bool isLoadedCharacterEquipped;

    private bool isLoadedCharacterCard;

    private CharacterObject characterObject;

    private List<CharacterItemEquipmentObject> characterItemEquipmentObjects;

    private CharacterItemCardObject characterItemCardObject;

    private GameObject _canvas;

    void Start()
    {
        _panelMain = GameObject.Find("PanelMain");
        _canvas = GameObject.FindWithTag("TagCanvas");
        textNameCharacter.text = rankingObject.CharacterName;
        textScore.text = "Score: " + rankingObject.Score;
        textLevelCharacter.text = "Level: " + rankingObject.CharacterLevel;
        textRankingPosition.text = "Ranking: " + rankingObject.Rank + "º";

        // Rank 1 gets the gold sprite and rank 2 the silver one; any other value, including 3,
        // falls to bronze.
        if(rankingObject.Rank == 1)
        {
            gameObject.GetComponent<Image>().sprite = pvpGoldPlayer;
        }
        else if(rankingObject.Rank == 2)
        {
            gameObject.GetComponent<Image>().sprite = pvpSilverPlayer;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = pvpBronzePlayer;
        }
    }

    public void Click()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);
        // Ends the coroutines from a previous click before the new set starts.
        StopAllCoroutines();
        StartCoroutine("LoadCharacterInfoCoroutine");
        StartCoroutine("LoadCharacterEquippedCoroutine");
        StartCoroutine("LoadCharacterCardCoroutine");
        StartCoroutine("WaitSecondsCoroutine");
    }

    IEnumerator LoadCharacterInfoCoroutine()
    {
        WWW www = new CharacterObjectWebservice().Get(rankingObject.UserId, rankingObject.CharacterId);
        yield return www;
        // Deserializes the reply text into a CharacterObject; the flag is set only after this
        // step, so the waiting coroutine reads the field only once it has been assigned.
        characterObject = (CharacterObject)JsonSerializer.Deserialize(typeof(CharacterObject), www.text);
        isLoadedCharacterInfo = true;
    }

    IEnumerator LoadCharacterEquippedCoroutine()
    {
        WWW www = new CharacterItemEquipmentObjectWebservice().GetEquipped(rankingObject.UserId, rankingObject.CharacterId);
        yield return www;
        characterItemEquipmentObjects = (List<CharacterItemEquipmentObject>)JsonSerializer.Deserialize(typeof(List<CharacterItemEquipmentObject>), www.text);
        isLoadedCharacterEquipped = true;
    }

    IEnumerator LoadCharacterCardCoroutine()
    {
        WWW www = new CharacterItemCardObjectWebservice().GetEquipped(rankingObject.UserId, rankingObject.CharacterId);
        yield return www;
        characterItemCardObject = (CharacterItemCardObject)JsonSerializer.Deserialize(typeof(CharacterItemCardObject), www.text);
        isLoadedCharacterCard = true;
    }

    IEnumerator WaitSecondsCoroutine()
    {
        // Polls every 0.1 seconds until all three replies are in, so the order in which they
        // arrive does not matter.
        while (!isLoadedCharacterInfo || !isLoadedCharacterEquipped || !isLoadedCharacterCard)
        {
            yield return new WaitForSeconds(0.1f);
        }

        isLoadedCharacterInfo = false;
        isLoadedCharacterEquipped = false;
        isLoadedCharacterCard = false;

        // A failed character request leaves no character to show.
        if (characterObject == null)
        {
            AppManager.instance.StopLoadingAnimation();
            yield break;
        }

        GameObject panelShowDetailsCharacter = Instantiate(panelShowDetailsCharacterPrefab);
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterObject = characterObject;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterItemEquipmentObjects = characterItemEquipmentObjects;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterItemCardObject = characterItemCardObject;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().rankingObject = rankingObject;
        panelShowDetailsCharacter.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
        AppManager.instance.StopLoadingAnimation();
    }
}
