/*
 * Shows one skill icon in the learnable skill list, marked when the character already knows the
 * skill, and opens the description panel on click.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelSkillItemPrefabScript : MonoBehaviour {

	public GameObject panelSkillDescriptionPrefab;
	public SkillObject skillObject;
	public List<CharacterSkillObject> characterSkillObjects;

	private GameObject _panelMain;
	private bool isSkillActive = false;

	void Start () {
		// Reads characterSkillObjects, which the spawner must set before Start. A skill found
		// there sets isSkillActive and recolors the icon.
		VerifyIsAlreadyLearn();
		_panelMain = GameObject.Find("PanelMain");
		SkillObjectResource skillObjectResource = AppManager.instance.skillObjectDatabase.Get(skillObject.Id);
		// A skill with no entry in skillObjectDatabase gets no sprite.
		this.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = skillObjectResource != null ? skillObjectResource.SkillImage : null;
	}

	private void VerifyIsAlreadyLearn () {
		if (characterSkillObjects.Find(c => c.SkillObject.Id == skillObject.Id) != null) {
			isSkillActive = true;
			this.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color (255, 255, 255, 1);
		}
	}

	public void Click () {

		GameObject panelSkillDescription = Instantiate(panelSkillDescriptionPrefab);
		panelSkillDescription.GetComponent<PanelSkillDescriptionPrefabScript>().skillObject = skillObject;
		// The description panel uses this flag to hide its learn button for known skills.
		panelSkillDescription.GetComponent<PanelSkillDescriptionPrefabScript>().isSkillActive = isSkillActive;
		panelSkillDescription.GetComponent<RectTransform>().SetParent(_panelMain.transform, false);
	}

}
