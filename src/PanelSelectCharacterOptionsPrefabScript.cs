/*
 * Options panel for one character. Selecting makes it the current character and loads the profile
 * scene. Deleting first shows a confirm panel and then calls the delete webservice. On success the
 * panel is destroyed and the character selection scene reloads; on an error the server message is
 * shown and the panel stays open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelSelectCharacterOptionsPrefabScript : MonoBehaviour {

	public Text textNameCharacter;
	public GameObject panelConfirmDelete;

	[HideInInspector]
	public CharacterObject characterObject;
	private GameObject _canvas;

	// Use this for initialization
	void Start () {
		_canvas = GameObject.FindWithTag ("TagCanvas");
		textNameCharacter.text = characterObject.Name;
	}
	
	public void ClickSelectCharacter(){
		AppManager.instance.ChooseCharacter (characterObject);
		SceneUtil.LoadCharacterProfileScene (true);
	}

	public void ClickDeleteCharacter(){
		// The confirm panel is an existing child that is switched on and off, not a new instance.
		panelConfirmDelete.SetActive (true);
	}

	public void ClickConfirmYesDelete(){
		StartCoroutine ("ConfirmDeleteCharacter");
	}

	private IEnumerator ConfirmDeleteCharacter(){
		AppManager.instance.StartLoadingAnimation (_canvas);
		WWW www = new CharacterObjectWebservice ().Delete (characterObject.Id);
		yield return www;
		RESULTWebserviceObject result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize (www.text);
		if (result.Error) {
			AppManager.instance.ShowMessage (_canvas, result.Message);
		} else {
			Destroy(gameObject);
			SceneUtil.LoadCharacterSelectionScene();
		}
		AppManager.instance.StopLoadingAnimation ();
	}

	public void ClickConfirmNoDelete(){
		panelConfirmDelete.SetActive (false);
	}

	public void ClickReturn(){
		Destroy (gameObject);
	}
}
