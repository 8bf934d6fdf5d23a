/*
 * Maps values to the ID each one reports about itself, with one ID marked invalid. Get returns the
 * type's default instead of throwing when the ID is absent.
 */
using System.Collections.Generic;

/// <summary>
/// T_IDに対応したユニークな値を返す必要がある
/// </summary>
public interface IIdentifiable<T_ID>
{
	T_ID getID();
}


public class IIdentifiableDictionary<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE> where T_VALUE : IIdentifiable<T_ID>
{
	private readonly T_ID mInvalidID;

	//******************************************************************
	// PUBLIC Function
	//******************************************************************
	public IIdentifiableDictionary( T_VALUE iVALUE, T_ID iInvalidID) 
	{
		this.mInvalidID = iInvalidID;
		// The single-value constructor adds the value under its ID without comparing that ID to
		// the invalid one.
		if(null == iVALUE)
		{
			return;
		}

		T_ID id = iVALUE.getID();
		this.Add(id, iVALUE);
	}

	public IIdentifiableDictionary( T_VALUE[] iArray, T_ID iInvalidID )
	{
		this.mInvalidID = iInvalidID;
		if(null == iArray )
		{
			return;
		}
		
		for( int i = 0; i<iArray.Length; ++i )
		{
			T_ID id;
			id = iArray[i].getID();
            // Array entries with the invalid ID are skipped and later duplicates of an ID are
            // dropped, so the first element carrying an ID wins.
            if(IsEqual(id, this.mInvalidID)) continue;
			if(ContainsKey(id))
			{
				// すでにあるよ
				continue;
			}
			Add( id, iArray[i] );
		}
	}

	/// <summary>
	/// IDから値を取得する
	/// </summary>
	/// <param name="iID"> ID </param>
	/// <returns></returns>
	public T_VALUE Get( T_ID iID )
	{
		T_VALUE result; 
		bool is_found = TryGetValue( iID, out result );

		if( !is_found )
		{
			result = default(T_VALUE);
		}

		return result;
	}

	public static bool IsEqual(T_ID iValue0, T_ID iValue1)
	{
		return EqualityComparer<T_ID>.Default.Equals(iValue0, iValue1);
	}

}
