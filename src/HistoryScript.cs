/*
 * Loads the character's history on start. One request returns both the list of acts, each turned
 * into a button under contentActs, and the character's own act records, which are stored and
 * exposed through the getter and setter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HistoryScript : MonoBehaviour {

	public GameObject buttonActItemPrefab;
	
	public GameObject contentActs;
	
	public GameObject canvas;
	
	private WWW www;
    private List<CharacterActObject> characterActObjects;
    
	// Use this for initialization
	void Start () {
        StartCoroutine( "LoadActsCoroutine" );
	}
	
	private IEnumerator LoadActsCoroutine()
    {
        AppManager.instance.StartLoadingAnimation(canvas);
        
       	www = new CharacterActObjectWebservice().Get();
       	yield return www;

        RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
	    // The request field is cleared as soon as its text has been read.
	    www = null;
        
	    // Until this line runs, GetCharacterActObjects returns null; SetCharacterActObjects can
	    // later replace the list.
	    characterActObjects = resultWebserviceObject.CharacterActObjects;
	    
        GameObject buttonActItem = null;
        for( int i = 0 ; i < resultWebserviceObject.ActObjects.Count  ; i ++ )
        {
            buttonActItem = GameObject.Instantiate(buttonActItemPrefab);
            // Each button receives its act and the canvas before it is parented under contentActs.
            buttonActItem.GetComponent<ButtonActItemPrefabScript>().SetActObject( resultWebserviceObject.ActObjects[i] , canvas );
            GameObjectUtil.SetParent( buttonActItem , contentActs );
        }
		
		AppManager.instance.StopLoadingAnimation();
    }
    
	public void MenuClick()
	{
		SceneUtil.LoadCharacterProfileScene(true);
	}

    public List<CharacterActObject> GetCharacterActObjects()
    {
        return characterActObjects;
    }
    
    public void SetCharacterActObjects(List<CharacterActObject> characterActObjects)
    {
        this.characterActObjects = characterActObjects;
    }
    
}
