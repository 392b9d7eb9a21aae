/*
 * Tests for the XML helpers: writing and reading SOA objects, and adding, replacing, finding and
 * deleting nodes by name and attribute. Further tests cover document signing and verification,
 * file round trips, path lookups with defaults and an indexed document store. Most facts build
 * nodes under a fresh Root element from NewRoot and check them with child XPath queries.
 */
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Collections.Specialized;
using MimeDor;
using Xunit;

namespace MimeDor.Tests
{
	public class XmlTests
	{
		private static XmlNode NewRoot()
		{
			XmlDocument doc = new XmlDocument();
			// AppendChild returns the appended element, so callers get the root and reach the
			// document through OwnerDocument.
			return doc.AppendChild(doc.CreateElement("Root"));
		}

		[Fact]
		public void SOAObject_WritesAndReadsBack()
		{
			XmlNode root = NewRoot();
			SOAObjectClass soa = new SOAObjectClass();
			soa.funcName = "挂号";
			soa.inParam = "病人ID";
			soa.serverName = "HIS01";
			soa.serviceModel = PackageServiceModel.WebSerive;
			soa.soaObjectType = SOAObjectType.Func;
			// GetEntityXml appends a SOAObject child to the given node and returns that same
			// parent.
			Assert.Same(root, soa.GetEntityXml(root));

			XmlNode node = root.SelectSingleNode("SOAObject");
			SOAObjectClass read = new SOAObjectClass(node);
			Assert.Equal("挂号", read.funcName);
			Assert.Equal("病人ID", read.inParam);
			Assert.Equal("HIS01", read.serverName);
			Assert.Equal(PackageServiceModel.WebSerive, read.serviceModel);
			Assert.Equal(SOAObjectType.Func, read.soaObjectType);
			Assert.True(read.SetEntityXml(node));

			node.RemoveChild(node["OperateTable"]);
			// Once the OperateTable child is gone, reading is expected to report false rather than
			// throw.
			Assert.False(read.SetEntityXml(node));
		}

		[Fact]
		public void XmlManage_EditsFindsAndReadsNodes()
		{
			XmlNode root = NewRoot();
			NameValueCollection attrs = new NameValueCollection();
			attrs.Add("id", "1");
			attrs.Add("name", "内科");
			XmlNode dept = XmlManageClass.AddChildXmlNodeWithAttribute(root, "Dept", attrs);
			XmlManageClass.AddChildXmlNodeWithAttribute(root, "Dept", "id", "2");
			XmlManageClass.AddChildXmlNodeWithAttribute(root, "Ward", "id", "2");
			XmlManageClass.AddChildXmlNodeWithInnerText(root, "Note", "甲");
			Assert.Equal("<Dept id=\"1\" name=\"内科\" />", dept.OuterXml);

			// The first Dept, held in dept, gets the new name.
			XmlManageClass.AddOrReplaceChildXmlNodeWithAttribute(root, "Dept", "name", "外科");
			XmlManageClass.AddOrReplaceChildXmlNodeWithInnerText(root, "Note", "乙");
			// Note already exists, so this call leaves its text unchanged. Memo is missing, so it
			// gets added.
			XmlManageClass.AddChildXmlNodeWithInnerTextWhenNotExists(root, "Note", "丙");
			XmlManageClass.AddChildXmlNodeWithInnerTextWhenNotExists(root, "Memo", "丁");
			Assert.Equal("外科", XmlManageClass.GetXmlNodeAttribute(dept, "name"));
			Assert.Equal("乙", XmlManageClass.GetXmlNodeInnerText(root.SelectSingleNode("Note")));
			Assert.Equal("丁", XmlManageClass.GetXmlNodeInnerText(root.SelectSingleNode("Memo")));
			// Replacing reused the existing Note instead of adding a second one.
			Assert.Equal(1, root.SelectNodes("Note").Count);

			Assert.Equal("2", XmlManageClass.GetXmlChildNode(root, "Dept", "id", "2").Attributes["id"].Value);
			Assert.Null(XmlManageClass.GetXmlChildNode(root, "Dept", "id", "3"));
			Assert.Equal("", XmlManageClass.GetXmlNodeAttribute(dept, "none"));
			// Missing attributes and null nodes give an empty string instead of throwing.
			Assert.Equal("", XmlManageClass.GetXmlNodeAttribute(null, "id"));
			Assert.Equal("", XmlManageClass.GetXmlNodeInnerText(null));

			// Only Dept children with id 2 are removed. The Ward with the same id stays.
			XmlManageClass.DeleteXmlAllChildNodes(root, "Dept", "id", "2");
			Assert.Equal(1, root.SelectNodes("Dept").Count);
			XmlManageClass.AddChildXmlNodeWithAttribute(root, "Dept", "id", "3");
			XmlManageClass.DeleteXmlAllChildNodes(root, "Dept");
			Assert.Equal(0, root.SelectNodes("Dept").Count);
			Assert.Equal(1, root.SelectNodes("Ward").Count);
		}

		[Fact]
		public void SignXmlDocument_VerifiesUntilChanged()
		{
			XmlNode root = NewRoot();
			XmlManageClass.AddChildXmlNodeWithInnerText(root, "Fee", "100");
			// A document with no signature is expected to verify as true.
			Assert.True(XmlManageClass.VerifyXmlFile(root.OwnerDocument));
			XmlManageClass.SignXmlDocument(root.OwnerDocument);
			Assert.True(XmlManageClass.VerifyXmlFile(root.OwnerDocument));
			root["Fee"].InnerText = "999";
			// Changing signed content after signing makes verification fail.
			Assert.False(XmlManageClass.VerifyXmlFile(root.OwnerDocument));
			// 用别的密钥签名（密钥随文档附带）的文档验证失败
			XmlNode other = NewRoot();
			// Builds an enveloped signature over the whole document, using an empty reference URI,
			// with a fresh RSA key whose public part goes into KeyInfo.
			RSA key = new RSACryptoServiceProvider();
			SignedXml signedXml = new SignedXml(other.OwnerDocument);
			signedXml.SigningKey = key;
			Reference reference = new Reference("");
			reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
			signedXml.AddReference(reference);
			signedXml.KeyInfo = new KeyInfo();
			signedXml.KeyInfo.AddClause(new RSAKeyValue(key));
			signedXml.ComputeSignature();
			other.AppendChild(other.OwnerDocument.ImportNode(signedXml.GetXml(), true));
			// Rejection here shows that a signature valid under the key it carries is not enough
			// to pass.
			Assert.False(XmlManageClass.VerifyXmlFile(other.OwnerDocument));
		}

		[Fact]
		public void XmlOperate_WritesAndReadsFile()
		{
			XmlDocument doc = new XmlDocument();
			// An empty value gives an element with no text, so the written file holds only the
			// Name child.
			XmlNode root = XmlOperateClass.CreateNode(doc, "Root", "");
			XmlOperateClass.AppendNode(root, "Name", "张三");
			string file = Path.GetTempFileName();
			XmlOperateClass.WriteXml(file, doc);
			Assert.Equal("<Root><Name>张三</Name></Root>", XmlOperateClass.ReadXmlDoc(file).OuterXml);
			// Without a declaration, the node read back has the same markup as the whole document.
			Assert.Equal(doc.OuterXml, XmlOperateClass.ReadXmlNode(file).OuterXml);
			// 带 XML 声明的文件也读出根节点
			doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "utf-8", null), root);
			XmlOperateClass.WriteXml(file, doc);
			Assert.Equal(root.OuterXml, XmlOperateClass.ReadXmlDoc(file).DocumentElement.OuterXml);
			Assert.Equal(root.OuterXml, XmlOperateClass.ReadXmlNode(file).OuterXml);
		}

		[Fact]
		public void ReadNodeValue_GivesValueOrDefault()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<Config><Db><Server>s1</Server></Db></Config>");
			// The two overloads take either a parent path plus a child name, or the full path to
			// the node.
			Assert.Equal("s1", XMLOperate.ReadNodeValue(doc, "Config/Db", "Server", "d"));
			Assert.Equal("s1", XMLOperate.ReadNodeValue(doc, "Config/Db/Server", "d"));
			// A missing child or a missing parent path gives back the supplied default.
			Assert.Equal("d", XMLOperate.ReadNodeValue(doc, "Config/Db", "Port", "d"));
			Assert.Equal("d", XMLOperate.ReadNodeValue(doc, "Config/Web", "Server", "d"));
			Assert.Equal("d", XMLOperate.ReadNodeValue(doc, "Config/Web", "d"));
		}

		[Fact]
		public void XmlStore_KeepsOrderAndNullOutOfRange()
		{
			XmlStoreClass store = new XmlStoreClass();
			XmlDocument first = new XmlDocument();
			XmlDocument second = new XmlDocument();
			store.AddDoc(first);
			store.AddDoc(second);
			Assert.Equal(2, store.GetDocCount);
			Assert.Same(first, store[0]);
			Assert.Same(second, store[1]);
			// Indexes outside 0 to count minus one give null instead of throwing.
			Assert.Null(store[2]);
			Assert.Null(store[-1]);
		}
	}
}
