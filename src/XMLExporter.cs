/*
 * Provides a static Export that takes any object and an XML string and returns nothing.
 */
using System;

public static class XMLExporter 
{
	public static void Export( System.Object iObject, string iXML )
	{
	}	
}
