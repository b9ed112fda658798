using UnityEngine;

/// <summary>
/// A quest offered to the character, with its rewards; posted back when the quest is done.
/// </summary>
public class CharacterQuestObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private QuestObject questObject;
	[SerializeField]
	private int exp;
	[SerializeField]
	private int gold;
	[SerializeField]
	private int cardChance;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public QuestObject QuestObject {
		get { return questObject; }
		set { questObject = value; }
	}

	public int Exp {
		get { return exp; }
		set { exp = value; }
	}

	public int Gold {
		get { return gold; }
		set { gold = value; }
	}

	public int CardChance {
		get { return cardChance; }
		set { cardChance = value; }
	}
}
