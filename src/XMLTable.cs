/// <summary>
/// An XML singleton of rows with ids. Get finds the first row with an id, as IIdentifiableDictionary
/// keeps the first of duplicate ids; a row without an id is skipped.
/// </summary>
public abstract class XMLTable<T, T_ROW> : XMLSingleton<T> where T : XMLTable<T, T_ROW> where T_ROW : IIdentifiable<string>
{
	public T_ROW[] List;

	private IIdentifiableDictionary<string, T_ROW> mRows;

	protected T_ROW Get( string iID )
	{
		if( mRows == null )
		{
			mRows = new IIdentifiableDictionary<string, T_ROW>( List, null );
		}
		return mRows.Get( iID );
	}
}
