using UnityEngine;

/// <summary>
/// A crystal pack bought in the store, sent to the server to credit the account.
/// </summary>
public class UserPurchaseObject {
	[SerializeField]
	private int userId;
	[SerializeField]
	private int serverId;
	[SerializeField]
	private string orderId;
	[SerializeField]
	private string productId;
	[SerializeField]
	private long purchaseTime;

	public int UserId {
		get { return userId; }
		set { userId = value; }
	}

	public int ServerId {
		get { return serverId; }
		set { serverId = value; }
	}

	public string OrderId {
		get { return orderId; }
		set { orderId = value; }
	}

	public string ProductId {
		get { return productId; }
		set { productId = value; }
	}

	public long PurchaseTime {
		get { return purchaseTime; }
		set { purchaseTime = value; }
	}
}
