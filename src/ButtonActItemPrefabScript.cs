/*
 * A list button for one act. SetActObject stores the act and canvas and shows the act's name, and
 * a click opens a history panel for that act on the same canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActItemPrefabScript : MonoBehaviour {

	public Text textActName;
	public GameObject panelHistoryPrefab;

	private ActObject actObject;
	private GameObject _canvas;

	public void SetActObject(ActObject actObject, GameObject canvas){
		this.actObject = actObject;
		this._canvas = canvas;
		textActName.text = actObject.Name;
	}

	/// <summary>
	/// SetActObject must have run first, because the act and canvas are handed to the new panel
	/// before it is parented.
	/// </summary>
	public void ActClick(){
		GameObject panelHistory = Instantiate (panelHistoryPrefab);
		panelHistory.GetComponent<PanelHistoryPrefabScript> ().SetActObject (actObject, _canvas);
		panelHistory.GetComponent<RectTransform> ().SetParent( _canvas.transform, false );
	}
}
