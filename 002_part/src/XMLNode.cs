/*
 * Looks up entries in nested hashtables by a '>'-separated path, with a numeric index after each
 * list. GetNodeList, GetNode and GetValue share one walk and differ only in the cast.
 */
using UnityEngine;
using System.Collections;


public class XMLNode:Hashtable
{
	public XMLNode()
	{

	}
	
	// "/root/element/0/valueName
	public XMLNodeList GetNodeList(string path)
	{
		return (XMLNodeList)GetObject(path);
	}
	
	public XMLNode GetNode(string path)
	{
		return (XMLNode)GetObject(path);
	}
	
	public string GetValue(string path)
	{
		return(GetObject(path)) as string;
	}

	private object GetObject(string path)
	{
		// Splits on '>', so "root>item>0>name" gives four segments.
		string []pathElements = path.Split(">"[0]);
		XMLNode node = this;
		XMLNodeList list=null;
		bool asList = false;
		
		for(int i = 0;i < pathElements.Length;i++)
		{
			if(asList)
			{
				node = (XMLNode)list[int.Parse(pathElements[i])];
				asList = false;
			}
			else
			{
				// Any value that is not a list ends the walk here, and later segments are only
				// logged.
				object obj = node[pathElements[i]];
				if(obj is ArrayList) // returns a flexible list
				{
					// return XMLNodeList
					 list = (XMLNodeList)obj;
					asList=true;

				}
				else
				{
					if(i!=pathElements.Length-1)
					{
						string sPath="";
						for(int j=0;j<=i;j++)
						{
							sPath=sPath+">"+pathElements[j];
						}
						Debug.Log("xml path search truncated. Wanted: "+path+" got: "+sPath);
					}
					return obj;
				}
			}
		}
		
		// A path ending at a list name returns the list, and one ending at an index returns that
		// element.
		if(asList)
		{
			return list;
		}
		else
		{
			return node;
		}
	}
}
