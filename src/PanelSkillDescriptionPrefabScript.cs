/*
 * Shows a skill's name and description and lets the player learn it. ClickLearnSkill checks the
 * skill points held by the SkillScript on the main camera, then posts the learn request. On
 * success it shows the skill-up message, passes the new points and skill lists back to
 * SkillScript, and closes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PanelSkillDescriptionPrefabScript : MonoBehaviour {

	public SkillObject skillObject;
	public bool isSkillActive;
	public Text textNameSkill;
	public Text textDescriptionSkill;
	public Button buttonLearnSkill;
	public GameObject panelMessageSkillUpPrefab;

	private GameObject _canvas;
	private WWW www;

	void Start () {
		_canvas = GameObject.FindWithTag("TagCanvas");
		textNameSkill.text = skillObject.Name;
		textDescriptionSkill.text = skillObject.Description;

		// The spawner sets isSkillActive for skills already learned, which hides the learn button.
		if (isSkillActive) {
			buttonLearnSkill.gameObject.SetActive(false);
		}
	}

	public void ClickReturn () {
		Destroy (this.gameObject);
	}

	public void ClickLearnSkill () {

		if (Camera.main.gameObject.GetComponent<SkillScript>().GetSkillPoints() > 0) {
			// www is non-null while a request runs, so extra clicks are ignored. The coroutine is
			// started by its name string, which must match the method.
			if (www == null) {
				StartCoroutine("LearnSkillCoroutine");
			}
		} else {
			AppManager.instance.ShowMessage(_canvas, MessagesUtil.ERROR_SKILL_POINTS_NOT_ENOUGH);
		}
	}

	private IEnumerator LearnSkillCoroutine () {

		AppManager.instance.StartLoadingAnimation(_canvas);

		POSTWebserviceObject postWebserviceObject = new POSTWebserviceObject{
			CharacterObject = new CharacterObject { Id = AppManager.instance.CharacterObject.Id }, 
			UserObject = new UserObject { Id = AppManager.instance.UserId }, 
			CharacterSkillObject = new CharacterSkillObject() { SkillObject = skillObject }
		};

		www = new CharacterSkillObjectWebservice().Learn(postWebserviceObject);

		yield return www;

		RESULTWebserviceObject resultWebserviceObject = GameObjectUtil.GetRESULTWebserviceObjectDeserialize(www.text);

		// Cleared before the error check so a failed request can be retried from the same panel.
		www = null;
		
		if (resultWebserviceObject.Error) {
			// On error the panel stays open, and the message is shown on PanelMain rather than on
			// the canvas.
			AppManager.instance.StopLoadingAnimation();
			AppManager.instance.ShowMessage(GameObject.Find("PanelMain"), resultWebserviceObject.Message);
		} else {
			GameObject panelMessageSkillUp = Instantiate(panelMessageSkillUpPrefab);
			panelMessageSkillUp.GetComponent<PanelSkillUpMessagePrefabScript>().nameSkill = skillObject.Name;
			panelMessageSkillUp.GetComponent<RectTransform>().SetParent(GameObject.Find("PanelMain").transform, false);
			Camera.main.gameObject.GetComponent<SkillScript>().SetSkillPoints(resultWebserviceObject.SkillPoint);
			Camera.main.gameObject.GetComponent<SkillScript>().PopulateSkillList(resultWebserviceObject.SkillObjects, resultWebserviceObject.CharacterSkillObjects);
			// Destroy takes effect at the end of the frame, so the animation stop below still
			// runs.
			Destroy(this.gameObject);
			AppManager.instance.StopLoadingAnimation();
		}
	}
}
