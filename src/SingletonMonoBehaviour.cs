/*
 * Base for scene singletons. GetInstance returns the cached instance or finds the first object of
 * type T. In Awake the first instance is kept across scene loads and initialized, while any later
 * copy destroys its whole GameObject and skips Initialize.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour 
	where T : MonoBehaviour
{
	protected static T sInstance;

	public static T GetInstance()
	{
		if (SingletonMonoBehaviour<T>.sInstance == null) {
			SingletonMonoBehaviour<T>.sInstance = (T)FindObjectOfType (typeof(T));
		}

		return SingletonMonoBehaviour<T>.sInstance;
	}

	protected virtual void Initialize()
	{
	}

	void Awake () {

		if (SingletonMonoBehaviour<T>.sInstance == null) {
						
			SingletonMonoBehaviour<T>.sInstance = GetInstance ();
			DontDestroyOnLoad (gameObject);
		
			if (SingletonMonoBehaviour<T>.sInstance == null) {
				Debug.LogError (gameObject.name);
			}

		} else {
			if (SingletonMonoBehaviour<T>.sInstance != this) {
				DestroyObject (this.gameObject);
				return;
			} 
		}
		Initialize ();
	}
}
