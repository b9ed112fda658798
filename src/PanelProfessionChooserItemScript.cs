/*
 * Shows one profession's name. A click stores that profession on the main camera's
 * CreateCharacterScript and hides the object named PanelProfessionChooser.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelProfessionChooserItemScript : MonoBehaviour {

	public Text textProfession;
	public ProfessionObject professionObject;

	// Use this for initialization
	void Start () {
		textProfession.text = professionObject.Name;
	}
	
	public void Click(){
        Camera.main.gameObject.GetComponent<CreateCharacterScript>().professionObject = professionObject;
		GameObject.Find ("PanelProfessionChooser").SetActive (false);
	}
}
