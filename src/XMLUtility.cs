/*
 * Fills an object's public array field named List from XML. Every element called Element becomes
 * one new array item, and each child tag sets the item's public field of the same name.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public static class XMLUtility
{
	public static void Import( System.Object iObject, string iXML )
	{
		XmlDocument xmlDoc = new XmlDocument();
		// A null resolver stops the parser from fetching external resources.
		xmlDoc.XmlResolver = null;
		
		xmlDoc.LoadXml( iXML);
		XmlNodeList xmlNodeList = xmlDoc.GetElementsByTagName("Element");
		
		FieldInfo fList     = iObject.GetType().GetField("List");
		Type      fListType = fList.FieldType.GetElementType();
		
		Array array = System.Array.CreateInstance(fListType, xmlNodeList.Count);
		
		// The new array replaces any old one before its items are filled in.
		fList.SetValue(iObject, array);
		
		for(int i = 0; i < xmlNodeList.Count; i++)
		{
			System.Object elem = System.Activator.CreateInstance( fListType );

			foreach( XmlNode node in xmlNodeList[i] )
			{
				Type fType = fListType.GetField( node.Name ).FieldType;
				
				object param = createObject( fType, node );
				FieldInfo f = elem.GetType().GetField( node.Name );
				f.SetValue(elem, param);
			}
			
			array.SetValue(elem, i);
		}
		
		xmlDoc = null;
	}	

	private static System.Object createObject( Type iType, XmlNode iNode )
	{
		System.Object o = null;
		// Primitive fields parse the text with invariant culture, so <Id>3</Id> gives int 3.
		// Strings take the text as is. Empty primitives and all other types give null.
		if( iType.IsPrimitive)
		{
			if( iNode.InnerText != string.Empty )
			{
				o = System.ComponentModel.TypeDescriptor.GetConverter(iType).ConvertFromInvariantString(iNode.InnerText);
			}
		}
		else if( iType == typeof(string) )
		{
			o = iNode.InnerText;
		}
		return o;
	}
}
