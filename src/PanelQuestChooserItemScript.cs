/*
 * Shows one quest's name and rewards. When the quest is selected, it posts the user, the current
 * character and the quest to the quest webservice while a loading animation runs on the tagged
 * canvas. A battle result loads the battle scene; a null result or an error result shows a message
 * instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelQuestChooserItemScript : MonoBehaviour {

	public CharacterQuestObject characterQuestObject;
	public Text textDescription;
	public Text textExp, textGold, textCardChance;

	private GameObject _canvas;
	
	private WWW _www;
	// Use this for initialization
	void Start () {
		textDescription.text = characterQuestObject.QuestObject.Name;
		textExp.text = characterQuestObject.Exp.ToString();
		textGold.text = characterQuestObject.Gold.ToString();
		// CardChance is divided by ten for display, so 25 shows as "2.5%".
		textCardChance.text = (characterQuestObject.CardChance/10.0)+"%";
		_canvas = GameObject.FindWithTag ("TagCanvas");
	}

	public void ClickSelectQuest(){
		// _www is non-null while a request runs, so repeated taps start no second quest.
		if(_www == null){
			StartCoroutine("DoQuestCoroutine");
		}
	}

	private IEnumerator DoQuestCoroutine(){
		AppManager.instance.StartLoadingAnimation(_canvas);

		POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject ();
		postWebserviceObject.UserObject = new UserObject (){Id = AppManager.instance.UserId};
		postWebserviceObject.CharacterObject = AppManager.instance.CharacterObject;
		postWebserviceObject.CharacterQuestObject = characterQuestObject;
		_www = new CharacterQuestObjectWebservice ().DoQuest (postWebserviceObject);
		yield return _www;
		BattleObject battleObject = (BattleObject)JsonSerializer.Deserialize(typeof(BattleObject), _www.text);
		// Clearing _www after the response is read allows the quest to be tried again after a
		// failure.
		_www = null;
		if(battleObject == null){
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage (_canvas, MessagesUtil.FAIL_CONNECT_SERVER);
		} else if(battleObject.Error){
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage (_canvas, battleObject.Message);
		} else {
			SceneUtil.LoadBattleScene (battleObject, GameObjectUtil.FROM_SCREEN.QUEST);
		}
		AppManager.instance.StopLoadingAnimation();
	}
}
