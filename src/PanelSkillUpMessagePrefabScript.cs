/*
 * Shows a message naming the newly learned skill, which must be set through nameSkill before
 * Start, and closes on OK.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSkillUpMessagePrefabScript : MonoBehaviour {

	[HideInInspector]
	public string nameSkill;
	public Text textMessage;

	void Start () {
		textMessage.text = "Congratulations, You have learned " + nameSkill + " skill!";
	}

	public void ClickOK () {
		Destroy(this.gameObject);
	}
}
