/*
 * Keeps an ordered list of XmlDocument objects that are appended with AddDoc and read back by
 * position through the indexer.
 */
using System;
using System.Xml;
using System.Collections;

namespace MimeDor
{
    public class XmlStoreClass
    {
        private ArrayList docList;

        public XmlStoreClass()
        {
            docList = new ArrayList();
        }
        /// <summary>
        /// 对指定索引的Xml的结点进行取值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public XmlDocument this[int index]
        {
            get
            {
                // An out-of-range index, such as -1 or Count, returns null instead of throwing.
                if (index < 0 || index >= docList.Count)
                {
                    return null;
                }
                else
                {
                    return (XmlDocument)docList[index];
                }
            }
        }
        /// <summary>
        /// 在列表末尾加入新的doc
        /// </summary>
        /// <param name="doc"></param>
        public void AddDoc(XmlDocument doc)
        {
            // Nothing is checked before adding, so a null entry is stored and also reads back as
            // null.
            docList.Add(doc);
        }
        /// <summary>
        /// 获取包含的xml文档数量
        /// </summary>
        public int GetDocCount
        {
            get
            {
                return docList.Count;
            }
        }
    }
}
