/*
 * Turns the primary mouse button into tap events by raycasting from the camera into colliders. A
 * press sends TapDown to the TapBehaviour hit and remembers it and the hit transform. Holding
 * sends TapPress each frame to whatever is under the pointer. Release sends OnTappedExit to the
 * pressed button, then Tapped if the pointer ends on the object it started on, or TapUp otherwise.
 */
using UnityEngine;

public class TouchHandler : SingletonMonoBehaviour<TouchHandler> 
{
	public Camera TargetCamera;
	public float distance = 1024f;
	
	private Transform mTouchStart;
	private TapBehaviour mTouched;

	public Transform GetTouchStartObject()
	{
		return mTouchStart;
	}

	protected override void Initialize()
	{
		DontDestroyOnLoad( gameObject );
		mTouchStart = null;
		mTouched = null;
	}
	
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			if( ! TargetCamera )
			{
				// The Camera.main fallback is taken only on press, so the release and hold
				// branches rely on a press having set the camera.
				TargetCamera = Camera.main;
			}

			Ray ray = TargetCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			
			mTouchStart = null;
			mTouched = null;
			
			if (Physics.Raycast (ray, out hit, distance)) 
			{
				GameObject go = hit.collider.gameObject;
				// Only the collider's own GameObject is searched for a TapBehaviour, not its
				// parents.
				TapBehaviour tb = go.GetComponent (typeof(TapBehaviour)) as TapBehaviour;
				if (tb != null) 
				{
					tb.TapDown (ref hit);
					
					mTouched = tb;
				}
				mTouchStart = hit.transform;
			}
		} 
		
		else if (Input.GetMouseButtonUp (0)) 
		{
			// The pressed button is released even if the pointer has moved off it.
			if( mTouched )
			{
				mTouched.OnTappedExit();
				mTouched = null;
			}

			Ray ray = TargetCamera.ScreenPointToRay ( Input.mousePosition );
			RaycastHit hit = new RaycastHit();

			if ( Physics.Raycast (ray, out hit, distance) ) 
			{
				GameObject go = hit.collider.gameObject;
				TapBehaviour tb = go.GetComponent(typeof(TapBehaviour)) as TapBehaviour;
				if(tb != null)
				{
					if(mTouchStart == go.transform)
					{
						tb.Tapped( ref hit );
					}
					else
					{
						tb.TapUp( ref hit );
					}
				}
			}
			mTouchStart = null;
		}
		
		else if (Input.GetMouseButton (0)) 
		{
			Ray ray = TargetCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit = new RaycastHit ();
			
			if (Physics.Raycast (ray, out hit, distance)) 
			{
				GameObject go = hit.collider.gameObject;
				TapBehaviour tb = go.GetComponent (typeof(TapBehaviour)) as TapBehaviour;
				if (tb != null) 
				{
					tb.TapPress( ref hit );
				}
			}
		}
	}
}
