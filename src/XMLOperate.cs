/*
 * Reads one string from an XmlDocument by XPath, returning the given default when the path matches
 * nothing.
 */
using System.Xml;

namespace MimeDor
{
	public class XMLOperate
	{
		public XMLOperate()
		{
		}
		//读指定属性节点的值
		public static string ReadNodeValue(XmlDocument doc,string sRegion,string sAttribute ,string sDefaultvalue)
		{
			string svalue = sDefaultvalue;
			XmlNode nodeInfo = doc.SelectSingleNode(sRegion);
			if (nodeInfo != null)
			{
				// The string indexer on XmlNode returns the first child element of that name, not
				// an attribute, so this reads that child element's text.
				if (nodeInfo[sAttribute] != null)
				{
					svalue = nodeInfo[sAttribute].InnerText;
				}
			}
			return svalue;
		}
		//读指定InnerText节点的值
		public static string ReadNodeValue(XmlDocument doc,string sRegion,string sDefaultvalue)
		{
			string svalue = sDefaultvalue;
			XmlNode nodeInfo = doc.SelectSingleNode(sRegion);
			if (nodeInfo != null)
			{
				// InnerText joins the text of all descendants.
				svalue = nodeInfo.InnerText;
			}
			return svalue;
		}
	}
}
