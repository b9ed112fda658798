/*
 * Records a character's standing in one profession: the profession, its level and int experience
 * bounds, refine and craft costs, a rank, and the user id, character id and character name it
 * belongs to, all as plain get/set properties.
 */
using UnityEngine;

public class CharacterProfessionObject {
	[SerializeField]
	private ProfessionObject professionObject;
	[SerializeField]
	private int level;
	[SerializeField]
	private int expMin;
	[SerializeField]
	private int expMax;
	/// <summary>
	/// Refine and craft costs are stored per record as ints, so two records for the same profession
	/// can hold different costs.
	/// </summary>
	[SerializeField]
	private int refineCost;
	[SerializeField]
	private int craftCost;
	[SerializeField]
	private int userId;
	[SerializeField]
	private int characterId;
	[SerializeField]
	private int rank;
	[SerializeField]
	private string characterName;

	public ProfessionObject ProfessionObject {
		get { return professionObject; }
		set { professionObject = value; }
	}

	public int Level {
		get { return level; }
		set { level = value; }
	}

	public int ExpMin {
		get { return expMin; }
		set { expMin = value; }
	}

	public int ExpMax {
		get { return expMax; }
		set { expMax = value; }
	}

	public int RefineCost {
		get { return refineCost; }
		set { refineCost = value; }
	}

	public int CraftCost {
		get { return craftCost; }
		set { craftCost = value; }
	}

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}

	public int CharacterId {
		get { return characterId; }
		set { characterId = value; }
	}
	
	public int Rank {
		get { return rank; }
		set { rank = value; }
	}

	public string CharacterName {
		get { return characterName; }
		set { characterName = value; }
	}
}
