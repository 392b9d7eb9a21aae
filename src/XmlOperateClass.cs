/*
 * Saves an XmlDocument or node to a file and loads one back, and creates elements with text
 * attached either to a document or to a parent node. Loading turns off the external resolver, then
 * moves to the root element so the declaration and leading comments are skipped before the root is
 * read.
 */
using System.Xml;
using System.IO;
namespace MimeDor
{
	public class XmlOperateClass
	{
		public static void WriteXml(string fileName,XmlDocument xmlD)
		{
			// StreamWriter writes UTF-8 and overwrites an existing file; no indentation is added
			// to the output.
			TextWriter tw=new System.IO.StreamWriter(fileName);
			XmlWriter xw=new XmlTextWriter(tw);
			xmlD.WriteTo(xw);
			xw.Close();
			tw.Close();
		}
		public static void WriteXml(string fileName,XmlNode xmlNode)
		{
			TextWriter tw=new System.IO.StreamWriter(fileName);
			XmlWriter xw=new XmlTextWriter(tw);
			xmlNode.WriteTo(xw);
			xw.Close();
			tw.Close();
		}

		public static XmlNode ReadXmlNode(string fileName)
		{
			TextReader tr=new System.IO.StreamReader(fileName);
			XmlTextReader xr=new XmlTextReader(tr);
			// A null XmlResolver keeps external DTDs and entities from being fetched.
			xr.XmlResolver=null;
			xr.MoveToContent(); // 跳过XML声明，读根节点
			XmlDocument xd=new XmlDocument();
			// The node is owned by xd but not attached to it; ReadXmlDoc appends it so the
			// document gets a root.
			XmlNode xn=xd.ReadNode(xr);
			xr.Close();
			tr.Close();
			return xn;
		}

        public static XmlDocument ReadXmlDoc(string fileName)
        {
            TextReader tr = new System.IO.StreamReader(fileName);
            XmlTextReader xr = new XmlTextReader(tr);
            xr.XmlResolver = null;
            xr.MoveToContent(); // 跳过XML声明，读根节点
            XmlDocument xd = new XmlDocument();
            XmlNode xn = xd.ReadNode(xr);
            xd.AppendChild(xn);
            xr.Close();
            tr.Close();
            return xd;
        }

		public static XmlNode CreateNode(XmlDocument xd,string nodeName,string nodeInnerText)
		{
			XmlNode xn=xd.CreateNode(XmlNodeType.Element,nodeName,"");
			xn.InnerText=nodeInnerText;
			// A document holds only one root element, so a second call on the same document
			// throws.
			xd.AppendChild(xn);
			return xn;
		}

		public static XmlNode AppendNode(XmlNode nodeRoot,string nodeName,string nodeInnerText)
		{
			// nodeRoot must belong to a document; an XmlDocument itself has a null OwnerDocument
			// and fails here.
			XmlNode xn=nodeRoot.OwnerDocument.CreateNode(XmlNodeType.Element,nodeName,"");
			xn.InnerText=nodeInnerText;
			nodeRoot.AppendChild(xn);
			return xn;
		}
	}
}
