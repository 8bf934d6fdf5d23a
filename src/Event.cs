/// <summary>
/// One row of a hotspot's event list. Lock is the initial lock; IsLocked is the current one.
/// </summary>
public class Event : IIdentifiable<string>
{
	public string StringID;
	public string RoomEventType;
	public string TriggerEventID;
	public string TriggerItemID;
	public string SEID;
	public string ViewID;
	public string ItemID;
	public string EventID;
	public string Message;
	public bool   Lock;

	private bool mIsLocked;

	public bool IsLocked
	{
		get { return mIsLocked; }
	}

	public void setLock( bool iLock )
	{
		mIsLocked = iLock;
	}

	public string getMessage()
	{
		return Message;
	}

	public string getID()
	{
		return StringID;
	}
}
