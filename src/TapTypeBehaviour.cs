/*
 * Tap button that passes on only the one event named by reactionType and ignores the others.
 * OnTappedExit is not filtered, so the scale-down and the group notification happen for every
 * type.
 */
using UnityEngine;

public class TapTypeBehaviour : TapBehaviour 
{
	public enum ReactionType
	{
		TAP,
		DOWN,
		UP,
		PRESS
	};


	public ReactionType reactionType;


	public override void TapDown (ref RaycastHit iHit)
	{
		if(reactionType != ReactionType.DOWN)
		{
			return ;
		}
		base.TapDown (ref iHit);
	}

	public override void TapUp (ref RaycastHit iHit )
	{
		if(reactionType != ReactionType.UP)
		{
			return ;
		}
		base.TapUp (ref iHit);
	}

	public override void Tapped (ref RaycastHit iHit)
	{
		if(reactionType != ReactionType.TAP)
		{
			return ;
		}
		base.Tapped (ref iHit);
	}

	public override void TapPress (ref RaycastHit iHit)
	{
		if(reactionType != ReactionType.PRESS)
		{
			return ;
		}
		base.TapPress (ref iHit);
	}
}
