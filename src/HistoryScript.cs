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

        RESULTWebserviceObject robj = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);
	    www = null;
        
	    characterActObjects = robj.CharacterActObjects;
	    
        GameObject go = null;
        for( int i = 0 ; i < robj.ActObjects.Count  ; i ++ )
        {
            go = GameObject.Instantiate(buttonActItemPrefab);
            go.GetComponent<ButtonActItemPrefabScript>().SetActObject( robj.ActObjects[i] , canvas );
            GameObjectUtil.SetParent( go , contentActs );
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
