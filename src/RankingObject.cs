/*
 * Describes one ranking row: the user and character, the character's level, a score, victory and
 * defeat counts and a rank, plus an error flag and message. Fields are private with
 * [SerializeField] so Unity's serializer fills them by name, and each property passes values
 * through unchanged.
 */
using UnityEngine;

public class RankingObject {
	[SerializeField]
	private int userId;

	[SerializeField]
	private string userNickname;

	[SerializeField]
	private int characterId;

	[SerializeField]
	private string characterName;

	[SerializeField]
	private int characterLevel;

	[SerializeField]
	private int score;
	
	[SerializeField]
	private int victory;

	[SerializeField]
	private int defeat;

	[SerializeField]
	private int rank;

	/// <summary>
	/// The row carries its own error and message, separate from those of any list or reply that
	/// holds it.
	/// </summary>
	[SerializeField]
	private bool error;

	[SerializeField]
	private string message;

	public int UserId { get { return userId; } set { userId = value; } }
	public string UserNickname { get { return userNickname; } set { userNickname = value; } }
	public int CharacterId { get { return characterId; } set { characterId = value; } }
	public string CharacterName { get { return characterName; } set { characterName = value; } }
	public int CharacterLevel { get { return characterLevel; } set { characterLevel = value; } }
	public int Score { get { return score; } set { score = value; } }
	public int Victory { get { return victory; } set { victory = value; } }
	public int Defeat { get { return defeat; } set { defeat = value; } }
	public int Rank { get { return rank; } set { rank = value; } }
	public bool Error { get { return error; } set { error = value; } }
	public string Message { get { return message; } set { message = value; } }
}
