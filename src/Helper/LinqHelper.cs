/*
 * Returns, as an XNamespace, the namespace URI that a given prefix is bound to on the root element
 * of an XDocument; the class offers only static members and cannot be instantiated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml;
using System.Resources;
using System.Security;

namespace InfoPathFormInsideViewer.Helper
{
    public class LinqHelper
    {
        #region Construtors
        private LinqHelper()
        {
        }
        #endregion


        /// <summary>
        /// 直接读取xml文档获得namespace
        /// 暂时来看这样最好，最简单
        /// </summary>
        public static XNamespace GetNamespace(XDocument xDoc,string name)
        {
            XPathNavigator xn= xDoc.CreateNavigator();
            // Moves to the first element, the root, so only namespaces declared on it are in
            // scope.
            xn.MoveToFollowing(XPathNodeType.Element);
            IDictionary<string, string> namespaces = xn.GetNamespacesInScope(XmlNamespaceScope.All);
            // A prefix that is not in scope there makes the dictionary indexer throw
            // KeyNotFoundException.
            return XNamespace.Get(namespaces[name]);
        }



    }
}
