/*
 * Places one skill in a numbered slot; Slot is a bare int with no range check.
 */
using UnityEngine;

public class CharacterSkillObject {
	[SerializeField]
	private SkillObject skillObject;
	[SerializeField]
	private int slot;

	public SkillObject SkillObject {
		get { return skillObject; }
		set { skillObject = value; }
	}

	public int Slot {
		get { return slot; }
		set { slot = value; }
	}
}
