/*
 * Singleton base that fills the derived class's public List array from its XML asset while
 * initializing; Export returns false.
 */
using UnityEngine;

public abstract class XMLSingleton<T> : SingletonMonoBehaviour<T>, IXMLImport where T : XMLSingleton<T>
{
	public TextAsset XML;

	protected override void Initialize()
	{
		Import();
	}

	public bool Import()
	{
		XMLUtility.Import( this, XML.text );
		return true;
	}

	public bool Export()
	{
		return false;
	}
}
