/*
 * Gives a rectangle placed relative to the object's world position. Min and max edges add position
 * x or y, while width and height stay raw: xMin -1 at x 3 gives 2. The getters need Awake to have
 * cached the transform.
 */
using UnityEngine;

public class BR_RectArea : MonoBehaviour
{
	public Rect Area;

	private Transform mTransform;

	public float getArea_yMin() 
	{
		return (Area.yMin + mTransform.position.y);
	}

	public float getArea_yMax() 
	{
		return (Area.yMax + mTransform.position.y);
	}

	public float getArea_xMin() 
	{
		return (Area.xMin + mTransform.position.x);
	}

	public float getArea_xMax() 
	{
		return (Area.xMax + mTransform.position.x);
	}

	public float getArea_Width() 
	{
		return (Area.width);
	}

	public float getArea_Height() 
	{
		return (Area.height);
	}

	private void Awake()
	{
		mTransform = transform;
	}
}
