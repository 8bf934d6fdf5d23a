using UnityEngine;

/// <summary>
/// Parent of tap buttons. Child TapBehaviours forward events here, and each handler records the
/// latest caller for GetCaller.
/// </summary>
public class ButtonGroup : MonoBehaviour 
{
	private TapBehaviour mCaller;

	public TapBehaviour GetCaller()
	{
		return mCaller;
	}

	/// <summary>
	/// Called from TapBehaviour.TapDown. Overrides should call base so GetCaller stays current.
	/// </summary>
	public virtual void OnButtonActionHandler( TapBehaviour iTapBehaviour) 
	{
		mCaller = iTapBehaviour;	
	}
	public virtual void OnTappedExit( TapBehaviour iTapBehaviour )
	{
		mCaller = iTapBehaviour;	
	}

	public virtual void TapDown( TapBehaviour iTapBehaviour )
	{
		mCaller = iTapBehaviour;
	}

	public virtual void Tapped( TapBehaviour iTapBehaviour )
	{
		mCaller = iTapBehaviour;
	}

	public virtual void TapPress( TapBehaviour iTapBehaviour )
	{
		mCaller = iTapBehaviour;
	}

	public virtual void TapUp( TapBehaviour iTapBehaviour )
	{
		mCaller = iTapBehaviour;
	}

	protected virtual void Awake()
	{}
}
