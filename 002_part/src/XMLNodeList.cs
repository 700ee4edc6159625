using System.Collections;

// The list values of an XMLNode tree.
public class XMLNodeList : ArrayList
{
}
