/*
 * Shows one ranking row and, on click, loads that character's full details from three webservices
 * before opening a details panel. Start writes the name, score, level and rank into the row. Click
 * starts the loading animation, cancels any earlier load on this row, and runs three fetch
 * coroutines side by side plus WaitSecondsCoroutine. That coroutine polls their completion flags,
 * then hands the three results and the ranking entry to a new PanelShowDetailsCharacterScript
 * under PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelPvpCharacterScript : MonoBehaviour 
{
    public RankingObject rankingObject;

    public Text textNameCharacter;

    public Text textScore;

    public Text textLevelCharacter;

    public Text textRankingPosition;

    public GameObject panelShowDetailsCharacterPrefab;

    private GameObject _panelMain;

    /// <summary>
    /// Set by the matching fetch coroutine once its reply is deserialized; WaitSecondsCoroutine
    /// resets all three so that a later click waits again.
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
        // A rank of 3 reads "Ranking: 3º".
        textRankingPosition.text = "Ranking: " + rankingObject.Rank + "º";
    }

    public void Click()
    {
        AppManager.instance.StartLoadingAnimation(_canvas);
        // Stops the coroutines of an earlier click before the new ones start.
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
        // Each fetch asks by the ranking entry's user id and character id and casts the
        // deserialized reply to its expected type.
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
        // Checks every 0.1 seconds; the panel opens only after all three flags are true, whatever
        // order the replies arrive in.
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

        // The equipment list and the card are passed even when null; only a missing character
        // cancels the panel.
        GameObject panelShowDetailsCharacter = Instantiate(panelShowDetailsCharacterPrefab);
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterObject = characterObject;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterItemEquipmentObjects = characterItemEquipmentObjects;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().characterItemCardObject = characterItemCardObject;
        panelShowDetailsCharacter.GetComponent<PanelShowDetailsCharacterScript>().rankingObject = rankingObject;
        panelShowDetailsCharacter.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
        // The loading animation stops once all three loads have completed.
        AppManager.instance.StopLoadingAnimation();
    }
}
