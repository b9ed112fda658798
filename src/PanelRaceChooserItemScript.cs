using UnityEngine;
using UnityEngine.UI;

public class PanelRaceChooserItemScript : MonoBehaviour {

	public Text textRace, textStr, textAgi, textInt;
	public RaceObject raceObject;

	// Use this for initialization
	void Start () {
		textRace.text = raceObject.Name;
		textStr.text = raceObject.Strength.ToString();
		textAgi.text = raceObject.Agility.ToString();
		textInt.text = raceObject.Intelligence.ToString();
	}
	
	public void Click(){
        // GameObject.Find only sees active objects, so the chooser must still be active here.
        Camera.main.gameObject.GetComponent<CreateCharacterScript>().raceObject = raceObject;
		GameObject.Find ("PanelRaceChooser").SetActive (false);
	}

}
