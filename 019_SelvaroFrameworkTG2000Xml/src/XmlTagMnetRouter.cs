/*
 * Recognizes MNET router XML. GetXmlType looks for the router root tag, takes that element's inner
 * XML and asks each contained handler to identify it; the constructor adds a single XmlMnetRouter.
 * The first non-null answer is returned, and null means either no router tag or no handler
 * recognized the content.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Selvaro.Framework.TG_2000.Xml
{
    /// <summary>
    /// Mnetルーターテーブル-タグクラス
    /// </summary>
    public sealed class XmlTagMnetRouter : List<XmlBase>, IXmlType
    {
        #region field
        private static readonly string xmlTag_MnetRouter;

        #endregion field



        #region method
        #region Constructor
        internal XmlTagMnetRouter()
        {
            Add(new XmlMnetRouter());
        }
        #endregion
        #region public
        /// <summary>
        /// Read errors are swallowed, so a tag found before a malformed section still counts. If
        /// the tag appears more than once, the last one's inner XML is used.
        /// </summary>
        public Type GetXmlType(string xmlString)
        {
            bool isValid = false;
            string remainString = string.Empty;
            XmlTextReader xmlTextReader = null;
            Type xmlType = null;
            try
            {
                var sr = new System.IO.StringReader(xmlString);
                xmlTextReader = new XmlTextReader(sr);
                xmlTextReader.XmlResolver = null;
                while (xmlTextReader.Read())
                {
                    // ノードがELementのみ処理する．
                    if (xmlTextReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlTag_MnetRouter == xmlTextReader.Name)
                        {
                            isValid = true;
                            remainString = xmlTextReader.ReadInnerXml();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            if (isValid)
            {
                Find(xmlbase =>
                {
                    xmlType = xmlbase.GetXmlType(remainString);
                    if (null != xmlType)
                    {
                        return true;
                    }
                    return false;
                });

                return xmlType;
            }
            else
            {
                return null;
            }
        }
        #endregion public
        #endregion
        static XmlTagMnetRouter()
        {
            xmlTag_MnetRouter = EmbeddedStrings.GetRouterTagLabel();
        }
    }
}
