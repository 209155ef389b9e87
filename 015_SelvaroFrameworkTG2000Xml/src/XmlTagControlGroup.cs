/*
 * Picks which command handler a status message belongs to. GetXmlType finds the status element in
 * the string, takes its inner XML and asks XmlAreaList, XmlMnetList and XmlDriveList for a type,
 * in the order the constructor adds them. The first non-null answer is returned; the result is
 * null when the element is missing or no handler gives a type.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// その他コマンド管理クラス
    /// </summary>
    public sealed class XmlTagControlGroup : List<XmlBase>, IXmlType
    {
        static private readonly string xmlTagName = Tag.Status;

        /// <summary>
        /// その他コマンド管理クラスのインスタンスを生成
        /// </summary>
        internal XmlTagControlGroup()
        {
            // Order matters: GetXmlType asks the handlers in this order and stops at the first
            // match.
            base.Add(new XmlAreaList());
            base.Add(new XmlMnetList());
            base.Add(new XmlDriveList());
        }

        /// <summary>
        /// XmlTypeプロパティ代替処理
        /// </summary>
        /// <returns>Xmlの種別</returns>
        public Type GetXmlType(string xmlString)
        {
            bool findTag = false;
            string remainString = string.Empty;
            XmlTextReader reader = null;
            Type xmlType = null;

            try
            {
                // XmlTextReader
                reader = new XmlTextReader(new StringReader(xmlString));
                reader.XmlResolver = null;

                // ReadInnerXml moves the reader past the element's end, so nested copies are not
                // seen; a later sibling status element replaces remainString.
                while (reader.Read() == true)
                {
                    if ((reader.NodeType == XmlNodeType.Element) &&
                        (xmlTagName == reader.Name))
                    {
                        findTag = true;
                        remainString = reader.ReadInnerXml();
                    }
                }
            }
            catch (Exception)
            {
                // 異常系なら放っておく
            }

            // A read error after the tag was found still uses the inner XML captured before it; an
            // error before that leads to null.
            if(findTag == true)
            {
                // Find's result is ignored. xmlType keeps the value from the last handler asked,
                // which is null when none matched.
                Find(xml =>
                {
                    xmlType = xml.GetXmlType(remainString);

                    if(xmlType != null)
                    {
                        return true;
                    }

                    return false;
                });

                return xmlType;
            }

            return null;
        }
    }
}
