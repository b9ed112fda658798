/*
 * Runs the character selection screen. On start it opens the tutorial once, then fetches the
 * account's characters and fills the list with one prefab item per character. The create button is
 * hidden and a notice shown once the account has four or more characters. Logging off clears the
 * session through AppManager and returns to the login scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharacterSelectionScript : MonoBehaviour 
{
    public GameObject panelCharacterChooserContent;
    public GameObject panelCharacterChooserItemPrefab;
    public GameObject buttonCreate;
    public GameObject panelConfirmExit;
    public Text haveMaxCharacter;
    public GameObject canvas;

    void Start()
    {
        VerifyTutorial();
        StartCoroutine("LoadCharactersCoroutine");
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(CharacterSelectionScript).ToString(), string.Empty).Equals(string.Empty))
        {
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.SELECTION_CHARACTER, canvas);
            PlayerPrefs.SetString(typeof(CharacterSelectionScript).ToString(), "s");
        }
    }

    IEnumerator LoadCharactersCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        WWW www = new CharacterObjectWebservice().Get();
        yield return www;
        // The list is touched only when the request had no error. On failure no message is shown
        // and the panel is left as is, but the loading animation still stops.
        if (www.error == null)
        {
            List<CharacterObject> characterObjects = (List<CharacterObject>)JsonSerializer.Deserialize(typeof(List<CharacterObject>), www.text);        
            LoadListCharacters(characterObjects);
        }
        AppManager.instance.StopLoadingAnimation();
    }

    public void LoadListCharacters(List<CharacterObject> characterObjects)
    {
        // A null list, for example from failed deserialisation, leaves the buttons and panel
        // unchanged.
        if (characterObjects != null)
        {
            // Four is the limit. Three characters show the create button, while four or more hide
            // it and show the max-characters notice.
            if (characterObjects.Count >= 4)
            {
                this.buttonCreate.SetActive(false);
                this.haveMaxCharacter.gameObject.SetActive(true);
            }
            else
            {
               this.buttonCreate.SetActive(true);
               this.haveMaxCharacter.gameObject.SetActive(false);
            }
            
            // Old items are cleared before refilling, so calling this again does not duplicate
            // entries.
            GameObjectUtil.CleanItemsPanel(this.panelCharacterChooserContent);
            GameObject panelCharacterChooserItem = null;
            for (int i = 0; i < characterObjects.Count; i++)
            {
                panelCharacterChooserItem = Instantiate(this.panelCharacterChooserItemPrefab);
                panelCharacterChooserItem.GetComponent<PanelCharacterChooserItemScript>().characterObject = characterObjects[i];
                // With worldPositionStays false, each item keeps the prefab's local layout under
                // the content panel.
                panelCharacterChooserItem.GetComponent<RectTransform>().SetParent(this.panelCharacterChooserContent.transform, false);
            }
        }
    }

    public void ClickCreateNewCharacter()
    {
        SceneUtil.LoadCreateCharacterScene();
    }

    public void ClickLogoff()
    {
        // The account is logged off before the login scene loads.
        AppManager.instance.Logoff();
        SceneUtil.LoadLoginScene();
    }

    public void ClickTutorial()
    {
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.SELECTION_CHARACTER, canvas);
    }
}
