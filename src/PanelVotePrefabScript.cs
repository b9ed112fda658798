/*
 * Vote panel for one act with two options. The setters must run before Start, which reads the
 * first two entries of the options array. A vote posts the act id with option 1 or 2. On success
 * the main camera's HistoryScript gets the returned act records, the history panel that opened
 * this one rechecks its vote button, and this panel closes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelVotePrefabScript : MonoBehaviour {

	public Text textOptionOne;
	public Text textOptionTwo;
	private string[] optionsToVote;
	private ActObject actObject;
	private WWW www;
	private GameObject _canvas;
	private GameObject beforeScreen;

	void Start () {
		textOptionOne.text = optionsToVote [0];
		textOptionTwo.text = optionsToVote [1];
	}

	public void SetOptionsVote(string[] options){
		optionsToVote = options;
	}
	
	public void SetActObject(ActObject actObject, GameObject canvas){
		this.actObject = actObject;
		this._canvas = canvas;
	}
	
	// www is non-null while a vote is pending, so a second tap sends no second vote.
	public void VoteOneClick(){
		if (www == null) {
			StartCoroutine (CreateVoteCoroutine (1));
		}
	}	

	public void VoteTwoClick(){
		if (www == null) {
			StartCoroutine (CreateVoteCoroutine (2));
		}
	}

	private IEnumerator CreateVoteCoroutine(int voteOption){
		AppManager.instance.StartLoadingAnimation (_canvas);
		www = new CharacterActObjectWebservice ().CreateVote (actObject.Id, voteOption);
		yield return www;
		RESULTWebserviceObject result = GameObjectUtil.GetRESULTWebserviceObjectDeserialize (www.text);
		// www is cleared before the result is handled, so a failed vote can be tried again. On a
		// failure or an error the panel stays open.
		www = null;
		if (result == null) {
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if (result.Error) {
			AppManager.instance.ShowMessage (_canvas, result.Message);
		} else {
			Camera.main.GetComponent<HistoryScript> ().SetCharacterActObjects (result.CharacterActObjects);
			beforeScreen.GetComponent<PanelHistoryPrefabScript>().UpdateAfterVote();
			Destroy (gameObject);
		}
		AppManager.instance.StopLoadingAnimation ();
	}

	public void ReturnClick(){
		Destroy (gameObject);
	}

	public void SetBeforeScreen(GameObject beforeScreen){
		this.beforeScreen = beforeScreen;
	}
}
