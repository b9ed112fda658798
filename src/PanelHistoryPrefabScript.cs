/*
 * Shows the story text of one act with a vote button, and SetActObject must be called before
 * Start. Start hides the vote button if the character's record for this act is marked finished,
 * fills the name and history text, and sets the vertical scrollbar to 1. VoteClick opens a vote
 * panel with the act's two options and passes it this panel, so a finished vote can call
 * UpdateAfterVote.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PanelHistoryPrefabScript : MonoBehaviour {

	public GameObject contentAct, panelVotePrefab;
	public Text textHistory, textNameAct;
	public Button buttonVote;
	public Scrollbar scrollbarVertical;

	private ActObject actObject;
	private GameObject _canvas;

	void Start () {
		VerifyVote ();
		textNameAct.text = actObject.Name;
		textHistory.text = new HistoryUtil ().GetHistory (actObject.Id);
		scrollbarVertical.value = 1;
	}

	public void ReturnClick(){
		Destroy (gameObject);
	}

	public void SetActObject(ActObject actObject, GameObject canvas){
		this.actObject = actObject;
		this._canvas = canvas;
	}
	
	public void VoteClick(){
		GameObject panelVote = Instantiate (panelVotePrefab);
		panelVote.GetComponent<PanelVotePrefabScript> ().SetOptionsVote(new HistoryUtil().GetOptionsVote(actObject.Id));
		panelVote.GetComponent<PanelVotePrefabScript> ().SetActObject (actObject, _canvas);
		panelVote.GetComponent<PanelVotePrefabScript> ().SetBeforeScreen (gameObject);
		panelVote.GetComponent<RectTransform> ().SetParent( _canvas.transform, false );
	}

	public void UpdateAfterVote(){
		VerifyVote ();
	}

	private void VerifyVote(){
		// If HistoryScript returns no list, or the list has no entry for this act, the button is
		// left as it is; VerifyVote can only hide it.
		List<CharacterActObject> characterActObjects = Camera.main.GetComponent<HistoryScript> ().GetCharacterActObjects ();
		if (characterActObjects != null) {
			CharacterActObject characterActObject = characterActObjects.Find( delegate(CharacterActObject c) {
				return c.ActObject.Id == actObject.Id;
			});
			if(characterActObject != null && characterActObject.ActObject.Finished){
				buttonVote.gameObject.SetActive(false);
			}
		}
	}
}
