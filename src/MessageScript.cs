/*
 * Shows the character's message list, filtered by one of five categories chosen with the tab
 * buttons, plus a button that opens a panel for writing a new message. LoadListMessage clears the
 * list, fetches the chosen category from the web service and adds one row per message. The www
 * field guards it, so a click made while a request is pending is ignored. The blacksmith tab is
 * shown only when the character's profession is blacksmith.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageScript : MonoBehaviour
{
    public GameObject panelMessageItemPrefab;
    public GameObject contentListMessage;
    public GameObject panelBlacksmith;
    private WWW www;

    public GameObject canvas;
    public GameObject panelMain;
    public GameObject panelWriteMessagePrefab;

    void Start()
    {
        //Somente sera visivel para ferreiros
        if (AppManager.instance.CharacterObject.CharacterProfessionObject.ProfessionObject.IsBlacksmith()){
            panelBlacksmith.SetActive(true);
        }else{
            panelBlacksmith.SetActive(false);
        }
        
        // Opens on category 1, the same one PlayerClick loads.
        StartCoroutine(LoadListMessage(1));
    }

    public void PlayerClick(){
        StartCoroutine(LoadListMessage(1));
    }

    public void AuctionClick(){
        StartCoroutine(LoadListMessage(2));
    }

    public void PvpClick(){   
        StartCoroutine(LoadListMessage(3));
    }

    public void BlacksmithClick(){
        StartCoroutine(LoadListMessage(4));
    }

    public void SystemClick(){
        StartCoroutine(LoadListMessage(5));
    }

    public void MenuClick(){
        SceneUtil.LoadCharacterProfileScene(true);
    }

    public void SendMessageClick()
    {
        // Each click adds a new write panel under panelMain.
        var panelWriteMessage = Instantiate(panelWriteMessagePrefab);
        panelWriteMessage.GetComponent<RectTransform>().SetParent(panelMain.transform, false);
    }

    IEnumerator LoadListMessage(int type){ //1, 2, 3, 4 ou 5
        // The whole body sits inside this check, so while a request is pending a new call ends at
        // once without loading anything.
        if (www == null){
            AppManager.instance.StartLoadingAnimation(canvas);
            GameObjectUtil.CleanItemsPanel(contentListMessage);
            
            www = new CharacterMessageObjectWebservice().Get(type);
            yield return www;
            var resultWebservice = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
            // Cleared before the error check, so a failed request still lets the next click load.
            www = null;
            if (resultWebservice.Error){
                AppManager.instance.StopLoadingAnimation();
                AppManager.instance.ShowMessage(canvas, resultWebservice.Message);
                yield break;
            }

            if (resultWebservice.CharacterMessageObjects != null){
                GameObject panelMessageItem = null;
                for (int i = 0 ; i < resultWebservice.CharacterMessageObjects.Count; i++){
                    panelMessageItem = Instantiate(panelMessageItemPrefab);
                    panelMessageItem.GetComponent<PanelMessageItemPrefabScript>().characterMessageObject = resultWebservice.CharacterMessageObjects[i];
                    panelMessageItem.GetComponent<RectTransform>().SetParent(contentListMessage.transform, false);
                }
            }
            AppManager.instance.StopLoadingAnimation();
        }   
    }
}
