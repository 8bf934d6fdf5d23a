// Stand-in for the iTween tween library: ScaleTo only. The component scales its object over the
// time, then removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 mFrom, mTo;
	private float mTime, mElapsed;

	/// <summary>
	/// A new tween replaces one already running on the object.
	/// </summary>
	public static void ScaleTo(GameObject iTarget, Vector3 iScale, float iTime)
	{
		Destroy(iTarget.GetComponent<iTween>());
		iTween aTween = iTarget.AddComponent<iTween>();
		aTween.mFrom = iTarget.transform.localScale;
		aTween.mTo = iScale;
		aTween.mTime = iTime;
	}

	private void Update()
	{
		mElapsed += Time.deltaTime;
		transform.localScale = mElapsed >= mTime ? mTo : Vector3.Lerp(mFrom, mTo, mElapsed / mTime);
		if (mElapsed >= mTime) Destroy(this);
	}
}
