/*
 * Fills one class choice row with the class name, its per-level attribute bonuses and an icon for
 * its main attribute. A click stores the class on the main camera's CreateCharacterScript and
 * hides the class chooser panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelClassChooserItemScript : MonoBehaviour {

	public Text textClass, textStr, textAgi, textInt;
	public ClassObject classObject;

	public Sprite imageStr;
	public Sprite imageAgi;
	public Sprite imageInt;
	public Image imageBasicAtribute;

	// Use this for initialization
	void Start () {
		textClass.text = classObject.Name;
		// Each label reads like "Str +3" for a StrengthLvl of 3.
		textStr.text = "Str +" + classObject.StrengthLvl.ToString();
		textAgi.text = "Agi +" + classObject.AgilityLvl.ToString();
		textInt.text = "Int +" + classObject.IntelligenceLvl.ToString();

		// Any id other than strength and agility falls back to the intelligence icon.
		if (classObject.AttributeObject.Id == (int)AttributeObject.TYPE.STRENGTH) {
			imageBasicAtribute.sprite = imageStr;
		} else if(classObject.AttributeObject.Id == (int)AttributeObject.TYPE.AGILITY){
			imageBasicAtribute.sprite = imageAgi;
		} else {
			imageBasicAtribute.sprite = imageInt;
		}
	}
	
	public void Click(){
        Camera.main.gameObject.GetComponent<CreateCharacterScript>().classObject = classObject;
		GameObject.Find ("PanelClassChooser").SetActive (false);
	}
}
