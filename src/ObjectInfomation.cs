/*
 * Attaches one object of any type to a GameObject; GetData casts it back, so IsData should confirm
 * the type first.
 */
using System;
using UnityEngine;

public class ObjectInfomation : MonoBehaviour 
{
	private System.Object mData;

	public bool IsData <T_DATA>()
	{
		return (mData is T_DATA);
	}

	public virtual void SetData <T_DATA>( T_DATA iData )
	{
		mData = iData;
	}

	public T_DATA GetData<T_DATA>() 
	{
		return (T_DATA)(mData);
	}

}
