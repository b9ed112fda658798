/*
 * Shows one skill icon in the list of skills that can be put in use, and on click opens the
 * slot-choice panel for it under PanelMain. The icon comes from skillObjectDatabase, and a skill
 * with no entry there gets no sprite.
 */
using UnityEngine;

public class PanelSkillToUseItemPrefabScript : MonoBehaviour {

	public GameObject panelSkillToUseDescriptionPrefab;
	public SkillObject skillObject;

	private GameObject _panelMain;

	void Start () {
		_panelMain = GameObject.Find("PanelMain");
		SkillObjectResource skillObjectResource = AppManager.instance.skillObjectDatabase.Get(skillObject.Id);
		this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = skillObjectResource != null ? skillObjectResource.SkillImage : null;
	}

	public void Click () {

		GameObject panelSkillToUseDescription = Instantiate(panelSkillToUseDescriptionPrefab);
		panelSkillToUseDescription.GetComponent<PanelSkillToUseDescriptionPrefabScript>().skillObject = skillObject;
		panelSkillToUseDescription.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
	}

}
