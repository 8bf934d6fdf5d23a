/*
 * Button that shows pressedObject and hides releaseObject on tap-down, then reverses this on tap
 * exit and in Awake, so it starts released. Either object may be left unset.
 */
using UnityEngine;

public class PressedTapBehaviour : BRMenuButton
{
	public GameObject releaseObject;
	public GameObject pressedObject;
	
	public override void TapDown (ref RaycastHit iHit)
	{
		base.TapDown (ref iHit);
		btnPress();
	}

	public override void OnTappedExit ()
	{
		base.OnTappedExit ();
		btnRelease();
	}

	protected override void Awake()
	{
		base.Awake ();
		btnRelease();
	}

	private void press(bool iIs)
	{
		if( releaseObject )
		{
			releaseObject.SetActive( !iIs );
		}
		if( pressedObject )
		{
			pressedObject.SetActive( iIs );
		}
	}
	[ContextMenu("PRESS")]
	private void btnPress()
	{
		press( true );
	}
	[ContextMenu("RELEASE")]
	private void btnRelease()
	{
		press( false );
	}
}
