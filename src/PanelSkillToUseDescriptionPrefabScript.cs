/*
 * Shows a learned skill and lets the player place it in slot 1, 2 or 3. Each slot button stores
 * its number and starts SelectSkillCoroutine. The coroutine posts the user, character, skill and
 * slot, reloads the used-skill display in the SkillScript on the main camera, and closes the
 * panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PanelSkillToUseDescriptionPrefabScript : MonoBehaviour {

	public SkillObject skillObject;
	public Text textNameSkill;
	public Text textDescriptionSkill;
	/// <summary>
	/// StartCoroutine runs the coroutine up to its first yield right away, so each request uses the
	/// slot set on the line before it.
	/// </summary>
	private int slotSelected;

	private GameObject _canvas;
		
	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");
		textNameSkill.text = skillObject.Name;
		textDescriptionSkill.text = skillObject.Description;
	}

	public void ClickReturn () {
		Destroy (this.gameObject);
	}

	public void ClickSlotOne () {
		slotSelected = 1;
		StartCoroutine("SelectSkillCoroutine");
	}

	public void ClickSlotTwo () {
		slotSelected = 2;
		StartCoroutine("SelectSkillCoroutine");
	}

	public void ClickSlotThree () {
		slotSelected = 3;
		StartCoroutine("SelectSkillCoroutine");
	}

	private IEnumerator SelectSkillCoroutine () {

		AppManager.instance.StartLoadingAnimation(_canvas);

		UserObject userObject = new UserObject();
		userObject.Id = AppManager.instance.UserId;
		
		CharacterObject characterObject = new CharacterObject();
		characterObject.Id = AppManager.instance.CharacterObject.Id;
		
		CharacterSkillObject characterSkillObject = new CharacterSkillObject();
		characterSkillObject.SkillObject = skillObject;
		
		POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject();
		postWebserviceObject.UserObject = userObject;
		postWebserviceObject.CharacterObject = characterObject;
		postWebserviceObject.CharacterSkillObject = characterSkillObject;
		postWebserviceObject.Slot = slotSelected;

		WWW www = new CharacterSkillObjectWebservice().SelectSkill(postWebserviceObject);
		
		yield return www;
		
		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

		// An error only adds a message: the display is still reloaded from the reply's lists, and
		// the panel still closes.
		if (resultWebserviceObject.Error) {
			AppManager.instance.ShowMessage(GameObject.Find("PanelMain"), resultWebserviceObject.Message);
		}
		
		Camera.main.gameObject.GetComponent<SkillScript>().LoadSkillsUsed(resultWebserviceObject.SkillObjects, resultWebserviceObject.CharacterSkillObjects);

		Destroy(this.gameObject);
		AppManager.instance.StopLoadingAnimation();
	}

}
