/*
 * Runs the mining screen: it shows the character's profession level and experience bar and, when
 * the mine button is pressed, asks the server to mine and lists what was gained. UpdateCoroutine
 * fetches and draws the level and experience. MineCoroutine posts the mine action, shows an
 * experience row followed by each material row, then runs UpdateCoroutine again so the bar
 * reflects the gain. Both show the loading animation on the shared canvas while waiting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MineScript : MonoBehaviour
{   
    public Text textLevel;
    public Image imageExpActual;
    public Text textExp;

    public GameObject content;
    public GameObject panelExpItemPrefab;
    public GameObject panelMaterialItemPrefab;

    public GameObject panelMessagePrefab;

    public GameObject canvas;

    void Start()
    {
        VerifyTutorial();
        StartCoroutine("UpdateCoroutine");
    }

    private void VerifyTutorial()
    {
        if (PlayerPrefs.GetString(typeof(MineScript).ToString(), string.Empty).Equals(string.Empty)){
            AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.MINE, canvas);
            PlayerPrefs.SetString(typeof(MineScript).ToString(), "s");
        }
    }  

    public void ClickMenu()
    {
        SceneUtil.LoadCharacterProfileScene(true);
    } 

    public void ClickButtonMine()
    {
        // Stopping all coroutines first cancels an update, or an earlier mine still drawing rows,
        // so only one mine sequence fills the content panel.
        StopAllCoroutines();
        StartCoroutine("MineCoroutine");
    }

    IEnumerator UpdateCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterProfessionObjectWebservice().Get();
        yield return www;

        // On a connection failure the bar and level are left as they were and a message is shown
        // instead.
        if (InternetUtil.ConectionServerError(www)){
            AppManager.instance.StopLoadingAnimation();
            AppManager.instance.ShowMessage(canvas, MessagesUtil.FAIL_CONNECT_SERVER);
            yield break;
        }

        var characterProfessionObject = JsonUtility.FromJson<CharacterProfessionObject>(www.text);
        // The bar helper takes the current and maximum experience as strings.
        GameObjectUtil.UpdateExperienceBar(characterProfessionObject.ExpMin.ToString(), characterProfessionObject.ExpMax.ToString(), imageExpActual, textExp);
        textLevel.text = characterProfessionObject.Level.ToString();
        AppManager.instance.StopLoadingAnimation();
    }

    IEnumerator MineCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        var www = new CharacterProfessionObjectWebservice().Mine();
        yield return www;

        var postWebserviceObject =  GameObjectUtil.GetPOSTWebserviceObjectDeserialize(www.text);

        // A null result is treated as a connection failure; in both failure cases the content
        // panel keeps its previous rows.
        if (postWebserviceObject == null){
            AppManager.instance.ShowMessage(canvas, MessagesUtil.FAIL_CONNECT_SERVER);
        }
        else if (postWebserviceObject.Error){
            AppManager.instance.ShowMessage(canvas, postWebserviceObject.Message);
        }
        else{
            GameObject panelItem = null;
            GameObjectUtil.CleanItemsPanel(content);

            // The experience row always comes first, followed by one row per material.
            panelItem = Instantiate(panelExpItemPrefab);
            panelItem.GetComponentInChildren<Text>().text = postWebserviceObject.Exp.ToString();
            panelItem.GetComponent<RectTransform>().SetParent(content.transform, false);
            
            for(int i = 0; i < postWebserviceObject.CharacterItemMaterialObjects.Count; i++){
                panelItem = Instantiate(panelMaterialItemPrefab);
                panelItem.GetComponent<PanelMaterialItemPrefabScript>().characterItemMaterialObject = postWebserviceObject.CharacterItemMaterialObjects[i];
                panelItem.GetComponent<RectTransform>().SetParent(content.transform, false);       
                // Waits 0.1 seconds between material rows, so five materials appear over about
                // half a second.
                yield return new WaitForSeconds(0.1f);        
            }

            //Atualiza a tela depois que pegar os materiais
            yield return StartCoroutine("UpdateCoroutine");
        }
        // Reached on every path, and on success only after the refresh has finished.
        AppManager.instance.StopLoadingAnimation();
    } 

    public void ClickTutorial(){
        AppManager.instance.OpenTutorial(GameObjectUtil.TUTORIAL_SCREEN.MINE, canvas);
    }
}
