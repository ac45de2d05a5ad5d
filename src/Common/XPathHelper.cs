using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace BraneLia.CimLib.Common
{
    class XPathHelper
    {
        XmlNode nodeRoot = null;
        XPathNavigator navigatorRoot = null;
        XmlNamespaceManager namespaceMgr = null;

        /// <summary>
        /// A null node leaves the navigator and namespace manager null, so every lookup method on
        /// this instance then fails on the null navigator instead of returning empty results.
        /// </summary>
        internal XPathHelper(XmlNode nodeRoot)
        {
            this.nodeRoot = nodeRoot;

            if (this.nodeRoot != null)
            {
                this.navigatorRoot = this.nodeRoot.CreateNavigator();
                this.namespaceMgr  = new XmlNamespaceManager(this.navigatorRoot.NameTable);
                this.namespaceMgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                this.namespaceMgr.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");
                // The cim prefix is the one the fallback in GetNodeIteratorFromXPath puts in front
                // of each path, so XPath expressions passed in can use cim: for elements of the
                // gateway reply namespace.
                this.namespaceMgr.AddNamespace("cim", "AnetApi/xml/v1/schema/AnetApiSchema.xsd");
            }
        }

        #region Properties

        internal XmlNode RootNode
        {
            get { return this.nodeRoot; }
        }

        internal XPathNavigator Navigator
        {
            get { return this.navigatorRoot; }
        }

        internal XmlNamespaceManager NamespaceManager
        {
            get { return this.namespaceMgr; }
        }

        #endregion Properties

        #region Utility Methods

        /// <summary>
        /// Given an XPath expression, select the very first result and return its iterator
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator object as the baseline.
        /// </summary>
        /// <param name="xpath"></param>
        internal XPathNodeIterator GetNodeIteratorFromXPath(string xpath)
        {
            return GetNodeIteratorFromXPath(this.navigatorRoot, this.namespaceMgr, xpath);
        }

        /// <summary>
        /// Given an XPath expression, select the very first result and return its navigator
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator as the baseline.
        /// </summary>
        internal XPathNavigator GetNavigatorFromXPath(string xpath)
        {
            return GetNavigatorFromXPath(this.navigatorRoot, this.namespaceMgr, xpath);
        }

        /// <summary>
        /// Given an XPath expression, select the very first result and return its inner text
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator as the baseline.
        /// </summary>
        /// <param name="xpath"></param>
        internal string GetNodeTextFromXPath(string xpath)
        {
            return GetNodeTextFromXPath(this.navigatorRoot, this.namespaceMgr, xpath);
        }

        internal long GetNodeLongValueFromXPath(string xpath)
        {
            return GetNodeLongValueFromXPath(this.navigatorRoot, this.namespaceMgr, xpath);
        }

        internal DateTime GetNodeDateTimeValueFromXPath(string xpath)
        {
            return GetNodeDateTimeValueFromXPath(this.navigatorRoot, this.namespaceMgr, xpath);
        }

        internal List<long> GetIdsListFromXPath(string xpath)
        {
            List<long> idsList = new List<long>();

            XPathNodeIterator xpni = GetNodeIteratorFromXPath(xpath);
            // Only the first node the XPath selects is read. Each text node beneath it that parses
            // as a 64 bit integer becomes one ID, and text that does not parse is skipped, so the
            // list may be shorter than the number of child elements.
            if (xpni.MoveNext())
            {
                XPathNavigator nav = xpni.Current;
                XPathNodeIterator xpniChild = nav.SelectDescendants(XPathNodeType.Text, false);
                while (xpniChild.MoveNext())
                {
                    long id;
                    if (Int64.TryParse(xpniChild.Current.Value, out id))
                    {
                        idsList.Add(id);
                    }
                }
            }

            return idsList;
        }

        internal List<string> GetStringListFromXPath(string xpath)
        {
            List<string> stringList = new List<string>();

            XPathNodeIterator xpni = GetNodeIteratorFromXPath(xpath);
            // Only the first matching node is read. Each text node under it is one entry in
            // document order, so a child element holding mixed text and markup adds more than one
            // entry.
            if (xpni.MoveNext())
            {
                XPathNavigator nav = xpni.Current;
                XPathNodeIterator xpniChild = nav.SelectDescendants(XPathNodeType.Text, false);
                while (xpniChild.MoveNext())
                {
                    stringList.Add(xpniChild.Current.Value);
                }
            }

            return stringList;
        }

        #endregion Utility Methods

        #region Static Methods

        /// <summary>
        /// Given an XPath expression, select the very first result and return its iterator
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator as the baseline.
        /// </summary>
        /// <param name="nav"></param>
        /// <param name="mgr"></param>
        /// <param name="xpath"></param>
        internal static XPathNodeIterator GetNodeIteratorFromXPath(XPathNavigator nav, XmlNamespaceManager mgr, string xpath)
        {
            XPathNodeIterator xpni = nav.Select(xpath, mgr);
            // A first try with no results is retried under the root element's name, so a caller
            // can pass a path relative to the reply element. Example: on a navigator named
            // getCustomerProfileResponse, "profile" becomes
            // "/cim:getCustomerProfileResponse/profile".
            if (xpni.Count == 0)
            {
                string root = string.Empty;
                // Substring(0, 1) throws for an empty xpath. The slash is added only when the path
                // does not already start with one, so "/x" and "x" give the same retried path.
                if (xpath.Substring(0, 1) != "/")
                {
                    root = "/";
                }
                string newXpath = string.Format("/cim:{0}{1}{2}", nav.LocalName, root, xpath);
                xpni = nav.Select(newXpath, mgr);
            }

            return xpni;
        }

        /// <summary>
        /// Given an XPath expression, select the very first result and return its navigator
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator as the baseline.
        /// </summary>
        /// <param name="nav"></param>
        /// <param name="mgr"></param>
        /// <param name="xpath"></param>
        internal static XPathNavigator GetNavigatorFromXPath(XPathNavigator nav, XmlNamespaceManager mgr, string xpath)
        {
            XPathNavigator navResult = null;

            XPathNodeIterator xpni = GetNodeIteratorFromXPath(nav, mgr, xpath);
            // Count may run the query a second time; MoveNext is still needed because a fresh
            // iterator is positioned before the first node.
            if (xpni.Count > 0)
            {
                xpni.MoveNext();
                navResult = xpni.Current;
            }

            return navResult;
        }

        /// <summary>
        /// Given an XPath expression, select the very first result and return its inner text
        /// If the given xpath + namespace manager doesn't yield any results, try to get result by 
        /// prefixing the xpath expression with /namespace:<navigator.localName> to find the result 
        /// using the name of the navigator as the baseline.
        /// </summary>
        /// <param name="nav"></param>
        /// <param name="mgr"></param>
        /// <param name="xpath"></param>
        internal static string GetNodeTextFromXPath(XPathNavigator nav, XmlNamespaceManager mgr, string xpath)
        {
            string xpathResult = string.Empty;

            XPathNavigator resultNav = GetNavigatorFromXPath(nav, mgr, xpath);
            if (resultNav != null)
            {
                // Value is the node's text with entity escapes resolved, so a node whose text
                // holds "&" comes back as "&"; child elements give only their text.
                xpathResult = resultNav.Value;
            }

            return xpathResult;
        }

        internal static long GetNodeLongValueFromXPath(XPathNavigator nav, XmlNamespaceManager mgr, string xpath)
        {
            // 0 is returned when the node is missing, empty or not an integer, so callers cannot
            // tell those cases from a real value of 0.
            long value = 0;
            string xpathResult = GetNodeTextFromXPath(nav, mgr, xpath);

            long longValue;
            if (!String.IsNullOrEmpty(xpathResult) && Int64.TryParse(xpathResult, out longValue))
            {
                value = longValue;
            }

            return value;
        }

        internal static DateTime GetNodeDateTimeValueFromXPath(XPathNavigator nav, XmlNamespaceManager mgr, string xpath)
        {
            // DateTime.MinValue is returned when the node is missing or unparsable. The parse uses
            // the current culture, so an ambiguous text date can give different results on
            // machines with different regional settings.
            DateTime value = new DateTime();
            string xpathResult = GetNodeTextFromXPath(nav, mgr, xpath);

            DateTime dateValue;
            if (!String.IsNullOrEmpty(xpathResult) && DateTime.TryParse(xpathResult, out dateValue))
            {
                value = dateValue;
            }

            return value;
        }

        #endregion Static Methods
    }
}
