using UnityEngine;

/// <summary>
/// Parent of tap buttons. Child TapBehaviours forward events here, and each handler records the
/// latest caller for GetColler.
/// </summary>
public class ButtonGroup : MonoBehaviour 
{
	private TapBehaviour mColler;

	public TapBehaviour GetColler()
	{
		return mColler;
	}

	/// <summary>
	/// Called from TapBehaviour.TapDown. Overrides should call base so GetColler stays current.
	/// </summary>
	public virtual void OnButtonActionHandler( TapBehaviour iTapBehaviour) 
	{
		mColler = iTapBehaviour;	
	}
	public virtual void OnTappedExit( TapBehaviour iTapBehaviour )
	{
		mColler = iTapBehaviour;	
	}

	public virtual void TapDown( TapBehaviour iTapBehaviour )
	{
		mColler = iTapBehaviour;
	}

	public virtual void Tapped( TapBehaviour iTapBehaviour )
	{
		mColler = iTapBehaviour;
	}

	public virtual void TapPress( TapBehaviour iTapBehaviour )
	{
		mColler = iTapBehaviour;
	}

	public virtual void TapUp( TapBehaviour iTapBehaviour )
	{
		mColler = iTapBehaviour;
	}

	protected virtual void Awake()
	{}
}
