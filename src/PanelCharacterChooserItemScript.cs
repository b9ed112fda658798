/*
 * Shows one character's level, name, race, gender, class and profession in a chooser row. A click
 * opens an options panel for that character under the object named PanelMain.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCharacterChooserItemScript : MonoBehaviour {

	public Text textLevel, textName, textRace, textGender, textClass, textProfession;
	public GameObject panelSelectCharacterOptionsPrefab;

	[HideInInspector]
	public CharacterObject characterObject;

	// Use this for initialization
	void Start () {
		// characterObject must be assigned before Start runs, since every label reads from it,
		// down to the nested profession object.
		textLevel.text = characterObject.Level.ToString();
		textName.text = characterObject.Name;
		textRace.text = characterObject.RaceObject.Name;
		textGender.text = characterObject.GenderObject.Name;
		textClass.text = characterObject.ClassObject.Name;
		textProfession.text = characterObject.CharacterProfessionObject.ProfessionObject.Name;
	}

	public void Click(){
		GameObject panelCharacterOption = Instantiate (panelSelectCharacterOptionsPrefab);
		panelCharacterOption.GetComponent<PanelSelectCharacterOptionsPrefabScript> ().characterObject = characterObject;
		panelCharacterOption.GetComponent<RectTransform> ().SetParent( GameObject.Find("PanelMain").transform, false );
	}
}
