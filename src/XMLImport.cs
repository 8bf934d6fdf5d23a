/*
 * Component holding an XML text asset and answering both IXMLImport calls with true.
 */
using UnityEngine;

public class XMLImport : MonoBehaviour, IXMLImport
{
	public TextAsset XML;

	public bool Import()
	{
		return true;
	}

	public bool Export()
	{
		return true;
	}
}
