/*
 * Holds one message record: id, type, sender user id, sender character id and name, subject, text,
 * and a separate userId/characterId pair, each stored in a private field behind a get/set
 * property.
 */
using UnityEngine;

public class CharacterMessageObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private MessageTypeObject messageTypeObject;
	[SerializeField]
	private int userIdSender;
	[SerializeField]
	private int characterIdSender;
	[SerializeField]
	private string characterNameSender;
	[SerializeField]
	private string subject;
	[SerializeField]
	private string text;
	[SerializeField]
	private int userId;
	[SerializeField]
	private int characterId;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public MessageTypeObject MessageTypeObject {
		get { return messageTypeObject; }
		set { messageTypeObject = value; }
	}

	public int UserIdSender {
		get { return userIdSender; }
		set { userIdSender = value; }
	}

	public int CharacterIdSender {
		get { return characterIdSender; }
		set { characterIdSender = value; }
	}

	public string CharacterNameSender {
		get { return characterNameSender; }
		set { characterNameSender = value; }
	}

	public string Subject {
		get { return subject; }
		set { subject = value; }
	}

	public string Text {
		get { return text; }
		set { text = value; }
	}

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}
	
	public int CharacterId {
		get { return characterId; }
		set { characterId = value; }
	}

	/// <summary>
	/// UserId1 reads and writes the same userId field as UserId, so a write through either one is
	/// seen by both.
	/// </summary>
	public int UserId1 {
		get { return userId; }
		set { userId = value; }
	}

	/// <summary>
	/// CharacterId1 likewise aliases characterId and adds no storage of its own.
	/// </summary>
	public int CharacterId1 {
		get { return characterId; }
		set { characterId = value; }
	}
}
