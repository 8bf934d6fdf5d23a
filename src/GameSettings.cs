/*
 * Persistent singleton that starts analytics when it initializes and stops analytics when the
 * application quits.
 */
using UnityEngine;

public class GameSettings : SingletonMonoBehaviour<GameSettings> 
{
	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		AnalyticsManager.init ();
	}

	private void OnApplicationQuit()
	{
		AnalyticsManager.stop ();
	}
}
