/// <summary>
/// Every event row. The locks are saved by row index; a row with nothing saved takes its Lock.
/// </summary>
public class Events : XMLTable<Events, Event>, ISaveLoad
{
	private const string PREFIX = "Event";

	public Event[] GetEvents()
	{
		return List;
	}

	public Event GetEvent( string iID )
	{
		return Get( iID );
	}

	public void save( SaveData iSaveData )
	{
		for( int i = 0; i < List.Length; ++i )
		{
			iSaveData.set( PREFIX, i.ToString(), List[i].IsLocked );
		}
	}

	public void load( SaveData iSaveData )
	{
		for( int i = 0; i < List.Length; ++i )
		{
			List[i].setLock( iSaveData.get( PREFIX, i.ToString(), List[i].Lock ) );
		}
	}
}
