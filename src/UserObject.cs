using UnityEngine;

/// <summary>
/// A player account: the login and registration payload and the server's reply, and the user
/// kept by AppManager and sent inside every POSTWebserviceObject.
/// </summary>
public class UserObject {
	[SerializeField]
	private int id;
	[SerializeField]
	private string username;
	[SerializeField]
	private string password;
	[SerializeField]
	private string email;
	[SerializeField]
	private string nickname;
	[SerializeField]
	private int crystal;
	[SerializeField]
	private int serverId;
	[SerializeField]
	private bool wsError;
	[SerializeField]
	private string wsMessage;

	public int Id {
		get { return id; }
		set { id = value; }
	}

	public string Username {
		get { return username; }
		set { username = value; }
	}

	public string Password {
		get { return password; }
		set { password = value; }
	}

	public string Email {
		get { return email; }
		set { email = value; }
	}

	public string Nickname {
		get { return nickname; }
		set { nickname = value; }
	}

	public int Crystal {
		get { return crystal; }
		set { crystal = value; }
	}

	public int ServerId {
		get { return serverId; }
		set { serverId = value; }
	}

	public bool WsError {
		get { return wsError; }
		set { wsError = value; }
	}

	public string WsMessage {
		get { return wsMessage; }
		set { wsMessage = value; }
	}
}
