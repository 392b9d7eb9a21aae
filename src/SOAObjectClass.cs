/*
 * Describes one service object and converts it to and from child elements of an SOAObject node.
 * GetEntityXml writes eight properties, with the two enums written by name. SetEntityXml reads the
 * same eight element names back, so the output of one is valid input to the other. The XmlNode
 * constructor calls SetEntityXml and ignores its result, so fields whose elements are absent stay
 * at their defaults.
 */
using System;
using System.Xml;

namespace MimeDor
{
    public class SOAObjectClass
    {
        public SOAObjectClass()
        {
            funcName = "";
            funcDescription = "";
            operateTable = "";
            serviceModel = PackageServiceModel.Dll;
        }
        public SOAObjectClass(XmlNode xmlNode)
        {
            SetEntityXml(xmlNode);
        }
        #region  属性
        /// <summary>
        /// Must equal the number of element names SetEntityXml recognises, and adding a serialized
        /// field means raising it.
        /// </summary>
        private const int propertyCount = 8;

        public string funcName;//功能名

        public string funcDescription;//功能描述
        public string operateTable;//操作的表
        public PackageServiceModel serviceModel;//组件的服务模式
        /// <summary>
        /// dllName through developer are neither written by GetEntityXml nor read by SetEntityXml.
        /// </summary>
        public string dllName;//名称
        public string dllVersion;//版本号
        public string keyToken;//安全码
        public string className;//类名
        public string lastModifiedTime;//修改时间
        public string serverName;//服务器名
        public string developer;//开发者的名字
        public string inParam;//输入参数
        public string outParam;//输出参数
        public SOAObjectType soaObjectType;//数据对象的类型
        #endregion

        #region 将对象写入xml  和从xml提取对象
        /// <summary>
        /// 将对象写入Xml结点
        /// </summary>
        /// <param name="xmlRoot"></param>
        /// <returns></returns>
        public XmlNode GetEntityXml(XmlNode xmlRoot)
        {
            // The method returns xmlRoot rather than the new SOAObject node, so callers reach the
            // entry through the root's children.
            XmlNode entityNode = XmlOperateClass.AppendNode(xmlRoot, "SOAObject", "");
            XmlOperateClass.AppendNode(entityNode, "FuncName", funcName);
            XmlOperateClass.AppendNode(entityNode, "FuncDescription", funcDescription);
            XmlOperateClass.AppendNode(entityNode, "InParam", inParam);
            XmlOperateClass.AppendNode(entityNode, "OutParam", outParam);
            XmlOperateClass.AppendNode(entityNode, "OperateTable", operateTable);
            // ToString gives the member name, for example "Dll", which Enum.Parse in SetEntityXml
            // accepts.
            XmlOperateClass.AppendNode(entityNode, "ServiceModel", this.serviceModel.ToString());
            XmlOperateClass.AppendNode(entityNode, "ServerName", this.serverName);
            XmlOperateClass.AppendNode(entityNode, "SOAObjectType", soaObjectType.ToString());
            return xmlRoot;
        }
        /// <summary>
        /// 从Xml结点提取对象
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <returns></returns>
        public bool SetEntityXml(XmlNode xmlNode)
        {
            XmlNode propNode;
            int count = 0;
            for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
            {
                propNode = xmlNode.ChildNodes[i];
                // Names are matched case-sensitively, and unknown children are skipped without
                // counting.
                switch (propNode.Name)
                {
                    case "FuncName":
                        funcName = propNode.InnerText;
                        count++;
                        break;
                    case "FuncDescription":
                        funcDescription = propNode.InnerText;
                        count++;
                        break;
                    case "OperateTable":
                        operateTable = propNode.InnerText;
                        count++;
                        break;
                    case "ServiceModel":
                        // Enum.Parse throws on text that is neither a member name nor a number, so
                        // the read stops with fields partly set.
                        this.serviceModel = (PackageServiceModel)Enum.Parse(typeof(PackageServiceModel), propNode.InnerText);
                        count++;
                        break;
                    case "ServerName":
                        serverName = propNode.InnerText;
                        count++;
                        break;
                    case "InParam":
                        inParam = propNode.InnerText;
                        count++;
                        break;
                    case "OutParam":
                        outParam = propNode.InnerText;
                        count++;
                        break;
                    case "SOAObjectType":
                        soaObjectType = (SOAObjectType)Enum.Parse(typeof(SOAObjectType), propNode.InnerText);
                        count++;
                        break;
                };
            }
            // Counts matched elements, not distinct ones: two FuncName elements and no ServerName
            // still total eight and give true.
            if (count == propertyCount) return true; else return false;
        }
        #endregion
    }
}
