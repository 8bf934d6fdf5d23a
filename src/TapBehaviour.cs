/*
 * Base for tappable colliders. TapDown scales the object to scaleUp times its Awake scale over
 * scaleUpTime with iTween (1.2 on scale 1 gives 1.2), and OnTappedExit scales it back. Every event
 * is also passed to the nearest ButtonGroup on this object or its ancestors, found in Awake and
 * searched again whenever none was found.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public abstract class TapBehaviour : MonoBehaviour 
{
	private Vector3 mDefaultScale;
	private ButtonGroup mButtonGroup;
	private Transform mTransform;
	
	public float scaleUp = 1.0f;
	public float scaleUpTime = 0.2f;
	
	public virtual void TapDown( ref RaycastHit iHit )
	{
		Vector3 defScale = mDefaultScale * scaleUp;
		iTween.ScaleTo( gameObject, defScale, scaleUpTime );
		
		if( !mButtonGroup )
		{
			setup();
		}
		
		if( mButtonGroup ) 
		{
			// Tap-down reaches the group as OnButtonActionHandler, not as ButtonGroup.TapDown.
			mButtonGroup.OnButtonActionHandler( this );
		}
	}

	public virtual void OnTappedExit()
	{
		iTween.ScaleTo( gameObject, mDefaultScale, scaleUpTime );

		if( ! mButtonGroup )
		{
			setup();
		}
		if( mButtonGroup ) 
		{
			mButtonGroup.OnTappedExit( this );
		}
	}
	
	public virtual void TapUp( ref RaycastHit iHit )
	{
		if( !mButtonGroup )
		{
			setup();
		}
		if( mButtonGroup ) 
		{
			mButtonGroup.TapUp( this );
		}
	}

	public virtual void Tapped( ref RaycastHit iHit )
	{
		if( !mButtonGroup )
		{
			setup();
		}
		if( mButtonGroup ) 
		{
			mButtonGroup.Tapped( this );
		}
	}

	public virtual void TapPress( ref RaycastHit iHit )
	{
		if( !mButtonGroup )
		{
			setup();
		}
		if( mButtonGroup ) 
		{
			mButtonGroup.TapPress( this );
		}
	}

	public void setup()
	{
		mButtonGroup = null;
		for( Transform it=mTransform; it != null; it=it.parent )
		{
			mButtonGroup = it.GetComponent<ButtonGroup>();
			if( mButtonGroup != null )	break;
		}
	}

	protected virtual void Awake()
	{
		mTransform = transform;
		mDefaultScale = mTransform.localScale;
		setup();
	}

	protected virtual void OnDisable()
	{
		// While an iTween component is still attached, the scale is snapped straight back to the
		// value captured in Awake.
		if( isPlayingiTween() )
		{
			mTransform.localScale = mDefaultScale;
		}
	}

	private bool isPlayingiTween()
	{
		return (GetComponent<iTween>())? true: false;
	}
}
