/*
 * Static helpers that add, update, delete and query child elements and attributes on XmlNode
 * trees, plus enveloped XML signature creation and checking for whole documents. New elements are
 * made in no namespace through the parent's OwnerDocument, so a parent must already belong to a
 * document. Lookups go through SelectSingleNode or SelectNodes, so child names are XPath
 * expressions relative to the parent. Each child-adding helper and GetXmlChildNode catch any
 * exception and return null; the attribute and delete helpers let exceptions through. Signing and
 * checking use the RSA key kept in the container named by signKeyParams.
 */
using System;
using System.Xml;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Collections.Specialized;

namespace MimeDor
{
	public class XmlManageClass
	{
		/// <summary>
		/// Provider type 1 is the full RSA provider; the key pair is created on first use and kept
		/// under this container name, so signing and checking in later runs use the same pair.
		/// </summary>
		private static CspParameters signKeyParams = new CspParameters(1,null,"MimeDor.XmlManageClass"); // 签名密钥保存在此密钥容器中，验证也用它
		public XmlManageClass()
		{
		}

		#region 节点操作

		/// <summary>
		/// 添加子节点(带属性)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="attrs">子节点属性</param>
		/// <returns>添加成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddChildXmlNodeWithAttribute(XmlNode parentNode,string name,NameValueCollection attrs)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				// AppendChild returns the node it added, which then gets each attrs pair in order.
				// A key added twice to a NameValueCollection yields one entry with comma-joined
				// values, so it becomes one attribute.
				xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,name,"");
				xnodeT = parentNode.AppendChild(xnodeT);
				for(int i=0;i<attrs.Count;i++)
				{
					// If attrs is null the element is already appended when the exception turns
					// the result into null.
					AddOrReplaceXmlNodeAttribute(xnodeT,attrs.GetKey(i),attrs.Get(i));
				}
				childNode = xnodeT;
			}
			catch
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加子节点(带单个属性)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="nodeName">子节点名称</param>
		/// <param name="attrName">属性名称</param>
		/// <param name="attrValue">属性值</param>
		/// <returns>添加成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddChildXmlNodeWithAttribute(XmlNode parentNode,string nodeName,string attrName,string attrValue)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				// Always appends a new element, even when one of that name exists; the
				// AddOrReplace variant reuses an existing one.
				xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,nodeName,"");
				xnodeT = parentNode.AppendChild(xnodeT);
				AddOrReplaceXmlNodeAttribute(xnodeT,attrName,attrValue);
				childNode = xnodeT;
			}
			catch
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加子节点(加节点内容)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="innerText">节点内容</param>
		/// <returns>添加成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddChildXmlNodeWithInnerText(XmlNode parentNode,string name,string innerText)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,name,"");
				parentNode.AppendChild(xnodeT);
				// Only a non-empty innerText is written, so the new element is otherwise left
				// empty.
				if (innerText != "")
				{
					xnodeT.InnerText = innerText;
				}
				childNode = xnodeT;
			}
			catch(Exception )
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加子节点(加节点内容)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="innerText">节点内容</param>
		/// <returns>存在或添加成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddChildXmlNodeWithInnerTextWhenNotExists(XmlNode parentNode,string name,string innerText)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				// An existing child is returned untouched, even if its text differs from
				// innerText. name is XPath for the lookup but an element name for creation, so
				// "a/b" can find a grandchild yet gives null when none exists.
				xnodeT = parentNode.SelectSingleNode(name);
				if (xnodeT==null)
				{
					xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,name,"");
					parentNode.AppendChild(xnodeT);
					if (innerText != "")
					{
						xnodeT.InnerText = innerText;
					}
				}
				childNode = xnodeT;
			}
			catch(Exception )
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加或替换子节点(带属性)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="attrs">属性名/值集合</param>
		/// <returns>添加或替换成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddOrReplaceChildXmlNodeWithAttribute(XmlNode parentNode,string name,NameValueCollection attrs)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				// Reuses the first match or appends a new element, then adds or overwrites each
				// attribute in attrs; attributes not named in attrs are kept.
				xnodeT = parentNode.SelectSingleNode(name);
				if (xnodeT==null)
				{
					xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,name,"");
					xnodeT = parentNode.AppendChild(xnodeT);
				}
				for(int i=0;i<attrs.Count;i++)
				{
					AddOrReplaceXmlNodeAttribute(xnodeT,attrs.GetKey(i),attrs.Get(i));
				}
				childNode = xnodeT;
			}
			catch
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加或替换子节点(带属性)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="nodeName">子节点名称</param>
		/// <param name="attrName">属性名称</param>
		/// <param name="attrValue">属性值</param>
		/// <returns>添加或替换成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddOrReplaceChildXmlNodeWithAttribute(XmlNode parentNode,string nodeName,string attrName,string attrValue)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				xnodeT = parentNode.SelectSingleNode(nodeName);
				if (xnodeT==null)
				{
					xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,nodeName,"");
					xnodeT = parentNode.AppendChild(xnodeT);
				}
				// Only this one attribute is set; the element's other attributes and children stay
				// as they are.
				AddOrReplaceXmlNodeAttribute(xnodeT,attrName,attrValue);
				childNode = xnodeT;
			}
			catch
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 添加或替换子节点(带内容)
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="innerText">节点内容</param>
		/// <returns>添加成功后返回本子节点，失败返回NULL</returns>
		public static XmlNode AddOrReplaceChildXmlNodeWithInnerText(XmlNode parentNode,string name,string innerText)
		{
			XmlNode childNode;
			try
			{
				XmlNode xnodeT;
				xnodeT = parentNode.SelectSingleNode(name);
				if (xnodeT==null)
				{
					xnodeT = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element,name,"");
					parentNode.AppendChild(xnodeT);
				}
				// An empty innerText clears existing text, skipping the write when already empty;
				// setting InnerText replaces all child nodes, nested elements included, with one
				// text node.
				if (innerText == "")
				{
					if (xnodeT.InnerText != "")
					{
						xnodeT.InnerText = "";
					}
				}
				else
				{
					xnodeT.InnerText = innerText;
				}
				childNode = xnodeT;
			}
			catch(Exception )
			{
				childNode = null;
			}
			return childNode;
		}

		#endregion
		#region 属性操作

		/// <summary>
		/// 创建(替换)节点属性
		/// </summary>
		/// <param name="xmlNode">节点</param>
		/// <param name="name">属性名</param>
		/// <param name="valueStr">属性值</param>
		public static void AddOrReplaceXmlNodeAttribute(XmlNode xmlNode ,string name,string valueStr)
		{
			if (xmlNode!=null)
			{
				// A missing attribute is created, given the value and appended; the final
				// assignment also covers the existing case. Attributes is null for non-element
				// nodes such as text, so those throw here.
				XmlAttribute attr = xmlNode.Attributes[name];
				if (attr == null)
				{
					attr = xmlNode.OwnerDocument.CreateAttribute(name);
					attr.Value = valueStr;
					attr = xmlNode.Attributes.Append(attr);
				}
				attr.Value = valueStr;
			}
		}

		#endregion
		#region 删除节点

		/// <summary>
		/// 删除一个节点的所有属性和子节点
		/// </summary>
		/// <param name="parentNode">节点</param>
		public static void DeleteXmlAllChildNodes(XmlNode parentNode)
		{
			// RemoveAll drops both attributes and all child nodes; the node itself stays in its
			// parent.
			parentNode.RemoveAll();
		}

		/// <summary>
		/// 删除一个具体的节点
		/// </summary>
		/// <param name="xmlNode">节点</param>
		public static void DeleteXmlNode(XmlNode xmlNode)
		{
			// Throws when xmlNode has no parent, such as a node never appended.
			XmlNode fnode = xmlNode.ParentNode;
			fnode.RemoveChild(xmlNode);
		}

		/// <summary>
		/// 删除所有指定名称的子节点
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		public static void DeleteXmlAllChildNodes(XmlNode parentNode,string name)
		{
			if (parentNode!=null)
			{
				// A match that is not a direct child makes RemoveChild throw. The matches are
				// copied to a list first so removing nodes does not disturb the enumeration.
				XmlNodeList xn = parentNode.SelectNodes(name);
				if (xn!=null)
				{
					foreach(XmlNode xnt in xn.Cast<XmlNode>().ToList()) // 先取全部节点再删除
					{
						parentNode.RemoveChild(xnt);
					}
				}
			}
		}

		/// <summary>
		/// 删除子节点中所有具有指定属性的指定名节点
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="name">子节点名称</param>
		/// <param name="attrName">子节点的属性名称</param>
		/// <param name="valueStr">子节点的属性值</param>
		public static void DeleteXmlAllChildNodes(XmlNode parentNode,string name,string attrName,string valueStr)
		{
			if (parentNode!=null)
			{
				XmlNodeList xn = parentNode.SelectNodes(name);
				if (xn!=null)
				{
					foreach(XmlNode xnt in xn.Cast<XmlNode>().ToList()) // 先取全部节点再删除
					{
						// Only children whose attrName exists and equals valueStr exactly,
						// compared ordinally and case-sensitively, are removed.
						if (xnt.Attributes[attrName]!=null && xnt.Attributes[attrName].Value == valueStr)
						{
							parentNode.RemoveChild(xnt);
						}
					}
				}
			}
		}
		#endregion
		#region 得到值

		/// <summary>
		/// 搜索并得到指定的子节点
		/// </summary>
		/// <param name="parentNode">父节点</param>
		/// <param name="childName">子节点名称</param>
		/// <param name="attrName">子节点属性名称</param>
		/// <param name="valueStr">子节点属性值</param>
		/// <returns>符合要求的第一个子节点</returns>
		public static XmlNode GetXmlChildNode(XmlNode parentNode,string childName,string attrName,string valueStr)
		{
			XmlNode childNode;
			try
			{
				// Returns the first match in document order whose attribute equals valueStr, or
				// null when none matches or the lookup throws, such as for an invalid XPath or a
				// null parentNode.
				XmlNodeList xnl = parentNode.SelectNodes(childName);
				if (xnl==null)
				{
					return null;
				}
				foreach(XmlNode xn in xnl)
				{
					if (xn.Attributes[attrName]!=null&&xn.Attributes[attrName].Value == valueStr)
					{
						return xn;
					}
				}
				childNode = null;
			}
			catch(Exception )
			{
				childNode = null;
			}
			return childNode;
		}

		/// <summary>
		/// 在指定的节点查找指定的属性值
		/// </summary>
		/// <param name="xmlNode">节点</param>
		/// <param name="attrName">属性名</param>
		/// <returns>节点的属性值</returns>
		public static string GetXmlNodeAttribute(XmlNode xmlNode ,string attrName)
		{
			// A missing node and a missing attribute both give an empty string, the same as an
			// attribute whose value is empty.
			if (xmlNode==null)
			{
				return "";
			}
			else if (xmlNode.Attributes[attrName]==null)
			{
				return "";
			}
			else
				return xmlNode.Attributes[attrName].Value;
		}

		/// <summary>
		/// 在指定的节点查找指定的Inner值
		/// </summary>
		/// <param name="xmlNode">节点</param>
		/// <returns>节点的Inner值</returns>
		public static string GetXmlNodeInnerText(XmlNode xmlNode)
		{
			// Null gives an empty string; otherwise the concatenated text of all descendants.
			if(xmlNode==null)
			{
				return "";
			}
			else
				return xmlNode.InnerText;
		}

		#endregion
		#region 加签名

		/// <summary>
		/// 添加数字签名到XML文档中
		/// </summary>
		/// <param name="doc">XML文档</param>
		public static void SignXmlDocument(XmlDocument doc)
		{
			// Opening the provider with signKeyParams loads or creates the container's key pair.
			// The empty Uri makes the reference cover the whole document, canonicalized with C14N,
			// and the enveloped transform leaves out the Signature element, so it can be placed
			// inside the document element afterwards; the public key goes into KeyInfo as
			// RSAKeyValue.
			RSACryptoServiceProvider key = new RSACryptoServiceProvider(signKeyParams);
			SignedXml signedXml = new SignedXml(doc);
			signedXml.SigningKey = key;
			Reference reference=new Reference();
			reference.Uri = "";
			Transform trans1=new XmlDsigC14NTransform();
			reference.AddTransform(trans1);
			XmlDsigEnvelopedSignatureTransform env = new XmlDsigEnvelopedSignatureTransform();
			reference.AddTransform(env);
			signedXml.AddReference(reference);
			KeyInfo keyinfo = new KeyInfo();
			keyinfo.AddClause(new RSAKeyValue(key));
			signedXml.KeyInfo=keyinfo;
			signedXml.ComputeSignature();
			System.Xml.XmlElement elem= signedXml.GetXml();
			// GetXml builds the Signature element outside doc, so it must be imported before
			// appending; signing the same document again adds a second Signature.
			doc.DocumentElement.AppendChild(doc.ImportNode(elem,true));
		}

		/// <summary>
		/// 验证XML文档签名
		/// </summary>
		/// <param name="xmlDocument">XML文件</param>
		/// <returns>true验证成功,false验证失败</returns>
		public static bool VerifyXmlFile(XmlDocument xmlDocument)
		{
			bool result;
			try
			{
				SignedXml signedXml = new SignedXml(xmlDocument);
				// A document with no Signature element returns true. Only the first Signature
				// found is checked, against the public key of the shared container rather than the
				// KeyInfo stored in the document.
				XmlNodeList nodeList = xmlDocument.GetElementsByTagName("Signature");
				if(nodeList==null || nodeList.Count==0)
				{
					return true;
				}
				signedXml.LoadXml((XmlElement)nodeList[0]);
				result = signedXml.CheckSignature(new RSACryptoServiceProvider(signKeyParams));
			}
			catch(Exception ex)
			{
				result = false;
				// Errors while loading or checking reach the caller instead of being turned into
				// false.
				throw ex;
			}
			return result;
		}

		#endregion
		#region 待用/被包含功能
		public static XmlNode CreateNode(XmlDocument xmlDoc, string nodeName, string namespaceURI)
		{
            // The element is created but not attached; the caller must append it.
            XmlNode xnode = xmlDoc.CreateNode(XmlNodeType.Element, nodeName, namespaceURI);
			return xnode;
		}
		#endregion
	}
}
