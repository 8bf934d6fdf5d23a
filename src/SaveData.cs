/*
 * Persistent registry of ISaveLoad participants keyed by name, backed by PlayerPrefs. When the app
 * pauses or quits, each registered object is asked to save itself through the set methods, and
 * then PlayerPrefs is flushed. The get methods read values back with defaults. The dictionary is
 * created in Initialize, so registration needs the singleton to have awakened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SaveData : SingletonMonoBehaviour<SaveData>
{
	[System.Serializable]
	private class SaveDataDictionary : Dictionary<String, ISaveLoad>
	{
	}
	
	private SaveDataDictionary mSaveDatas;
	
	public void addRegister( string iKey, ISaveLoad iSaveLoad )
	{
		// A key that is already registered stays bound to its first object; the new one is ignored
		// after a log message.
		if( mSaveDatas.ContainsKey( iKey ) )
		{
			Debug.Log( "Add Resigiter Key["+iKey+"] is already exists.");
			return;
		}

		mSaveDatas.Add( iKey, iSaveLoad );
	}

	public void addRegister( string iKey, ISaveLoad iSaveLoad, bool iLoad, GameObject iGameObject = null )
	{
		if( mSaveDatas.ContainsKey( iKey ) )
		{
			Debug.Log( "Add Resigiter Key["+iKey+"] is already exists.");
			return;
		}

		if( iGameObject )
		{
		}
		
		mSaveDatas.Add( iKey, iSaveLoad );
		// With iLoad set, the new object is asked to load its stored values straight away.
		if( iLoad ) 
		{
			load( iKey );
		}
	}
	
	public void removeRegister( string iKey )
	{
		if( !mSaveDatas.ContainsKey(iKey) )
		{
			Debug.Log( "Remove Register Key["+iKey+"] is not found.");
			return;
		}
		
		mSaveDatas.Remove( iKey );
	}
	
	public void reset()
	{
		if( null != mSaveDatas )
		{
			mSaveDatas.Clear();
		}
		// Clears all registrations and erases every PlayerPrefs key, not only the keys written
		// through this class.
		PlayerPrefs.DeleteAll();
	}
	
	public void save()
	{
		foreach( var savedata in mSaveDatas.Values )
		{
			savedata.save( this );
		}
		
		PlayerPrefs.Save();
	}
	
	public void load( string iKey )
	{
		if( ! mSaveDatas.ContainsKey(iKey) )
		{
			return;
		}
		mSaveDatas[iKey].load(this);
	}
	
	private void load()
	{
		foreach( var savedata in mSaveDatas.Values )
		{
			savedata.load( this );
		}
	}
	
	private void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus )
		{
			save();
		}
		else
		{
		}
	}
	
	private void OnApplicationQuit()
	{
		save();
	}
	
	// Setting ******************************************************
	public void set( string iPrefix, string iKey, int iValue )
	{
		PlayerPrefs.SetInt( Combine( iPrefix, iKey ), iValue );
	}
	
	public void set( string iPrefix, string iKey, float iValue )
	{
		PlayerPrefs.SetFloat( Combine( iPrefix, iKey ), iValue );
	}
	
	public void set( string iPrefix, string iKey, string iValue )
	{
		PlayerPrefs.SetString( Combine( iPrefix, iKey ), iValue );
	}
	
	/// <summary>
	/// Booleans are stored as int 1 or 0.
	/// </summary>
	public void set( string iPrefix, string iKey, bool iValue )
	{
		set( iPrefix, iKey, ( iValue ? 1:0 ) );
	}
	
	// Getting ***********************************************
	public int get( string iPrefix, string iKey, int iDefault )
	{
		return PlayerPrefs.GetInt( Combine( iPrefix, iKey ), iDefault );
	}
	
	public float get( string iPrefix, string iKey, float iDefault )
	{
		return PlayerPrefs.GetFloat( Combine( iPrefix, iKey ), iDefault );
	}
	
	public string get( string iPrefix, string iKey, string iDefault )
	{
		return PlayerPrefs.GetString( Combine( iPrefix, iKey ), iDefault );
	}
	
	public bool get( string iPrefix, string iKey, bool iDefault )
	{
		// Any stored int other than 1 reads as false; for example, 2 gives false.
		return 1 == get( iPrefix, iKey, ( iDefault ? 1:0 ) );
	}
	
	protected override void Initialize()
	{
		mSaveDatas = new SaveDataDictionary();

		mSaveDatas.Clear();
	}
	
	/// <summary>
	/// Stored keys are the prefix and key joined by an underscore, so Player and Score give
	/// Player_Score.
	/// </summary>
	private string Combine( string iPrefix, string iKey )
	{
		return iPrefix+"_"+iKey;
	}
}
