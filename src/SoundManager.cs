/*
 * Plays music and sound effects from clip arrays assigned in the inspector. One looping source
 * plays BGM, while a pool of sixteen sources plays SEs, each request taking the first idle source.
 * Update copies the shared SoundVolume onto every source each frame, so volume and mute changes
 * must go through that object rather than the sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public SoundVolume 	volume;				//音量群
	public AudioClip[] 	bgms;				//BGMの配列
	public AudioClip[] 	ses;				//SEの配列
		
	private Dictionary<string,AudioClip>	mSEList;		//AudioClipを入れるDictionary
		
	private AudioSource			mBGMSource;		//BGM用のAudioSource
	private AudioSource[] 		mSESources;		//SE用のAudioSource
	
	//BGMを再生
	/// <summary>
	/// Plaies the B GM.
	/// </summary>
	/// <param name="iIndex">Index.</param>
   	public void PlayBGM( int iIndex )
	{
		if ( iIndex < 0 || bgms.Length <= iIndex ) 
		{
			return;
		}

		// Asking for the clip that is already assigned returns without restarting it.
		if ( mBGMSource.clip == bgms [iIndex] ) 
		{
			return;
		}
		
		mBGMSource.Stop ();
		mBGMSource.clip = bgms [iIndex];
		mBGMSource.Play (); 
   	}
	 
	//bgmをとめる
	public void StopBGM()
	{
		mBGMSource.Stop();
		mBGMSource.clip = null;
	}
	
	//SEを再生
	public void PlaySE(int iIndex)
	{
		if( iIndex < 0 || ses.Length <= iIndex )
		{
			Debug.Log( "Error! SE Index "+iIndex+" Is Not Found.");
			return;
		}

		// When all sixteen sources are busy, the effect is dropped without a log message.
		foreach (var source in mSESources) 
		{
			if (!source.isPlaying) 
			{
				if(ses[iIndex] == null )
				{
					Debug.Log( "Error! SE Index "+iIndex+" Is Not Found.");
					return;
				}
				source.clip = ses [iIndex];
				source.loop = false;
				source.Play ();
				
				break;
			}
		}		
	}

	//SE ループ指定 有り
	public void PlaySE(int iIndex, bool iLoop)
	{
		if( !iLoop )
		{
			PlaySE(iIndex);
		}
		else 
		{
			if( iIndex < 0 || ses.Length <= iIndex )
			{
				Debug.Log( "Error! SE Index "+iIndex+" Is Not Found." );
				return;
			}

			foreach (var source in mSESources) 
			{
				if (!source.isPlaying) 
				{
					if(ses[iIndex] == null )
					{
						Debug.Log( "Error! SE Index "+iIndex+" Is Not Found.");
						return;
					}
					source.clip = ses [iIndex];
					// A looped source never becomes idle, so it stays out of the pool until StopSE
					// stops it.
					source.loop = true;
					source.Play ();
					
					break;
				}
			}		
		}
	}
	
	//PlaySE
	public void PlaySE(string iFileName)
	{
		string fileName= iFileName;
		
		if( iFileName.Contains(".") )
		{
			// Everything from the first dot on is removed, so hit.wav and hit.ogg.bak both look up
			// hit, which matches the clip names stored in Initialize.
			fileName = iFileName.Remove( iFileName.IndexOf(".") );
		}
		
		if( !mSEList.ContainsKey(fileName) )
		{
			Debug.Log( "Error! SE "+iFileName+" Is Not Found." );
			return;
		}	

		foreach (var source in mSESources) 
		{
			if (!source.isPlaying) 
			{
				source.clip = mSEList[fileName];
				source.loop = false;
				source.Play ();
				
				break;
			}
		}		
	}
	
	//SE 停止
	public void StopSE()
	{
		foreach (var source in mSESources) 
		{
			// Clearing the clip also makes StopSE(int) and FadeOutSE skip these sources.
			source.loop = false;
			source.Stop ();
			source.clip = null;
		}	
	}
	
	//SE 停止(インデックス指定有り)
	public void StopSE( int iIndex )
	{
		// iIndex must point to a non-null clip in ses. Only the first source whose clip name
		// matches is stopped, and its clip stays assigned.
		foreach (var source in mSESources) 
		{
			if( source.clip == null )
			{
				continue;
			}
			
			if ( source.clip.name == ses[iIndex].name )
			{
				source.loop = false;
				source.Stop ();
				break;
			}
		}	
	}
	
	/// <summary>
	/// Fades out SE.
	/// </summary>
	/// <param name="iIndex">Index.</param>
	public void FadeOutSE( int iIndex ) 
	{
		foreach (var source in mSESources) 
		{
			if( source.clip == null )
			{
				continue;
			}
			
			// Same first-match-by-clip-name rule as StopSE(int).
			if ( source.clip.name == ses[iIndex].name )
			{
				StartCoroutine(FadeOut(source));
				break;
			}
		}	
	}
	
	/// <summary>
	/// Fades out.
	/// </summary>
	/// <param name="iSource">Source to fade out.</param>
	IEnumerator FadeOut(AudioSource iSource)
	{	
		if (iSource.volume >= volume.SE)
		{
			// Update puts volume.SE back every frame, so the fade keeps its own level.
			float aVolume = iSource.volume;
			while (true) 
			{
				// Volume drops by 0.01 per frame, so a source at 1.0 takes about 100 frames to
				// reach zero.
				aVolume -= 0.01f;
				iSource.volume = aVolume;
				if (iSource.volume <= 0.00f) 
				{
					// The source gets the configured SE volume back before stopping, so it is
					// ready for reuse.
					iSource.volume = volume.SE;
					iSource.Stop();
	   				yield break;
				}
				yield return 0;
			}
		} 
	}
	
	/// <summary>
	/// 初期化するメソッド
	/// </summary>
	protected override void Initialize()
	{	
		mBGMSource = gameObject.AddComponent<AudioSource> ();
		mBGMSource.Stop ();
		mBGMSource.loop = true;
		
		//SE用のAudioSourceを初期化時に16個作っておく
		mSESources = new AudioSource[16];
		for ( int i = 0 ; i < mSESources.Length ; i++) 
		{
			mSESources [i] = gameObject.AddComponent<AudioSource> ();
			mSESources [i].Stop ();
		}
		
		//SEのファイル名をDictionaryに登録しておく
		mSEList = new Dictionary<string, AudioClip> ();
		int j = 0;		
		foreach (AudioClip ac in ses) 
		{
			if (ac == null) continue;
			Debug.Log ("j:"+j);
			// Null clips are skipped, and only the first clip with a given name is kept for name
			// lookups.
			if( !mSEList.ContainsKey( ac.name ) ) mSEList.Add (ac.name, ac);
			j++;
		}
		
		mBGMSource.mute = volume.Mute;
		mBGMSource.volume = volume.BGM;
	}	
	
	private void Update()
	{
		mBGMSource.mute = volume.Mute;
		mBGMSource.volume = volume.BGM;
		
		foreach (var source in mSESources) 
		{
			source.mute = volume.Mute;
			source.volume = volume.SE;
		}
	}
}


[System.Serializable]
public class SoundVolume
{
	public float BGM = 1;
	public float Voice = 1;
	public float SE = 1;
	
	/// <summary>
	/// Mute starts on, and Init turns it back on, so nothing is heard until it is set to false.
	/// </summary>
	public bool Mute = true;
	
	public void Init()
	{
			BGM = 1;
			Voice = 1;
			SE = 1;
		
			Mute = true;
	}
}
