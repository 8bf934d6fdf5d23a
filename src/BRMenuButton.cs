using UnityEngine;

/// <summary>
/// A menu button: a tap sends functionName to the target object, with this button's object.
/// </summary>
public class BRMenuButton : TapBehaviour
{
	public GameObject target;
	public string functionName;

	public override void Tapped( ref RaycastHit iHit )
	{
		base.Tapped( ref iHit );
		target.SendMessage( functionName, gameObject );
	}
}
