/*
 * Wraps a gateway's XML reply to a CIM request as an IGatewayResponse. The request-bound
 * constructor copies the request text from its parent request. Assigning ResponseXmlDocument runs
 * ParseXml, which fills the rest of the state. ParseXmlTree turns the whole document into nested
 * dictionaries in Values and sends each message element into Messages through GetMessageTree.
 * XPath lookups through the parent's helper then set the reference id, the result code, the reason
 * code and text, and the error flag. Until a document is assigned, ResultCode stays Unknown and
 * Values and Messages stay empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.XPath;
using Interfaces = BraneLia.CimLib.Interfaces;
using XPathHelper = BraneLia.CimLib.Common.XPathHelper;

namespace BraneLia.CimLib.AuthorizeNet
{
    internal class GatewayXmlResponse : Interfaces.IGatewayResponse
    {
        /// <summary>
        /// Puts every field in its "no reply yet" state, so the getters return empty collections
        /// and Unknown instead of null before any parsing.
        /// </summary>
        internal GatewayXmlResponse()
        {
            parent = null;
            values = new Dictionary<string,object>();
            messages = new List<KeyValuePair<string,string>>();
            requestRootElement = string.Empty;
            errorsOccurred = false;
            result = GatewayResponseResultCode.Unknown;

            transactionId = string.Empty;
            data = null;
        }



        internal GatewayXmlResponse(Interfaces.ICimRequest parent, string requestRootElement) : this()
        {
            // The cast requires the request to be a CimRequestBase, because ParseXml later uses
            // its XPathHelper; any other ICimRequest throws InvalidCastException here.
            this.parent = (CimRequestBase)parent;
            this.requestRootElement = requestRootElement;
            this.requestText = this.parent.RequestText;
        }


        public Interfaces.ICimRequest Parent
        {
            get { return parent; }
        }


        public bool ErrorsOccurred
        {
            get { return errorsOccurred; }
        }


        public GatewayResponseResultCode ResultCode
        {
            get { return result; }
        }


        public string ReasonCode
        {
            get { return reasonCode; }
        }


        public string ReasonText
        {
            get { return reasonText; }
        }


        /// <summary>
        /// This reply format carries no approval code, so the value is always empty.
        /// </summary>
        public string ApprovalCode
        {
            get { return String.Empty; }
        }


        public string TransactionId
        {
            get { return transactionId; }
        }


        public Dictionary<string,object> Values
        {
            get { return values; }
        }


        public List<KeyValuePair<string,string>> Messages
        {
            get { return messages; }
        }


        public string RequestText
        {
            get { return requestText; }
        }


        public string ResponseText
        {
            get
            {
                // Stays empty until a document has been assigned through ResponseXmlDocument.
                if ( null == responseXml )
                {
                    return string.Empty;
                }

                return responseXml.InnerXml;
            }
        }


        public object Data
        {
            get { return data; }
            internal set {data = value; }
        }


        public string ReferenceId
        {
            get { return referenceId; }
        }


        internal XmlDocument ResponseXmlDocument
        {
            get { return responseXml; }
            // Each non-null assignment parses again into the same fields; assigning null clears
            // the document but keeps whatever an earlier parse stored.
            set
            {
                responseXml = value;
                if ( responseXml != null ) { ParseXml(); }
            }
        }


        private void ParseXml()
        {
            // The parent's helper is queried below, so it must already be bound to this same
            // response document for the XPath results to match root.
            XmlNode root = responseXml.DocumentElement;
            XPathHelper helper = parent.XPathHelper;

            // The whole reply goes into Values, and each message into Messages.
            values = ParseXmlTree( root ) as Dictionary<string, object> ?? values;

            // Check if the root element of the response is an Error
            if ( "ErrorResponse" == root.LocalName )
            {
                // An ErrorResponse root marks the reply as failed whatever the result code says.
                errorsOccurred = true;
            }

            referenceId = helper.GetNodeTextFromXPath( "//cim:refId" );
            string resultCode = helper.GetNodeTextFromXPath( "//cim:messages/cim:resultCode" );

            // Check if the result element is not empty
            if ( !string.IsNullOrEmpty( resultCode ) )
            {
                // Matching is trimmed and case-insensitive, so " Ok " counts as success; any other
                // non-empty value flags an error, and a missing value leaves the result Unknown.
                if ( resultCode.ToLower().Trim() == "ok" )
                {
                    result = GatewayResponseResultCode.Success;
                }
                else
                {
                    errorsOccurred = true;
                }
            }

            // These XPath reads overwrite the reason that GetMessageTree recorded during the tree
            // walk; each takes the first matching node in document order.
            reasonCode = helper.GetNodeTextFromXPath( "//cim:messages/cim:message/cim:code" );
            reasonText = helper.GetNodeTextFromXPath( "//cim:messages/cim:message/cim:text" );

            // A code starting with 'E' or 'e', such as "E00027", flags an error even after an "Ok"
            // result code.
            if ( !string.IsNullOrEmpty( reasonCode ) && "e" == reasonCode.Substring( 0, 1 ).ToLower() )
            {
                errorsOccurred = true;
            }

						if( errorsOccurred )
						{
							// The error check runs last, so any error signal turns an earlier
							// Success into Error.
							result = GatewayResponseResultCode.Error;
						}
        }


        private static XPathNavigator GetNavigatorFromXPath( XPathNavigator nav, XmlNamespaceManager mgr, string xpath )
        {
            XPathNavigator desired = null;
            // Returns the first node matched in document order, or null when the expression
            // matches nothing.
            XPathNodeIterator iter = nav.Select( xpath, mgr );
            if ( iter.Count > 0 )
            {
                iter.MoveNext();
                desired = iter.Current;
            }
            return desired;
        }

        
        private static string GetNodeTextFromXPath( XPathNavigator nav, XmlNamespaceManager mgr, string xpath )
        {
            string returnValue = String.Empty;
            XPathNavigator node = GetNavigatorFromXPath( nav, mgr, xpath );
            if ( node != null )
            {
                returnValue = node.Value;
            }
            return returnValue;
        }


        /// <summary>
        /// This recursively traverses the XML tree and populates the 
        /// dictionary and the message collection.
        /// </summary>
        /// <param name="treeRoot">The node to traverse.</param>
        /// <returns>The text or the dictionary of child values for the node.</returns>
        private object ParseXmlTree( XmlNode treeRoot )
        {
            object output = null;

            // Message elements return null here, so they go only into Messages and never appear in
            // Values.
            if ( string.Compare( "message", treeRoot.LocalName, true ) == 0 )
            {
                GetMessageTree( treeRoot );
            }
            else if ( !treeRoot.HasChildNodes )
            {
                // A leaf yields its text; an empty element yields an empty string rather than
                // null.
                output = treeRoot.InnerText;
            }
            else if ( treeRoot.ChildNodes.Count == 1 && treeRoot.FirstChild.NodeType == XmlNodeType.Text )
            {
                // An element holding only text collapses to that string, e.g. <code>I00001</code>
                // becomes "I00001".
                output = treeRoot.FirstChild.InnerText;
            }
            else
            {
                // Attributes are not child nodes, so only child elements and text reach the
                // dictionary.
                Dictionary<string, object> childValues = new Dictionary<string, object>();
                foreach ( XmlNode child in treeRoot.ChildNodes )
                {
                    object rtnValue = ParseXmlTree( child );
                    if ( rtnValue != null )
                    {
                        // Null results, which come from message elements, are dropped rather than
                        // stored under the child's name.
                        SafeAddValue( childValues, child.LocalName, rtnValue );
                    }
                }

                output = childValues;
            }

            return output;
        }


        /// <summary>
        /// Parses the Message XML block.  The node parameter
        /// must be the Message XML block itself.
        /// </summary>
        /// <param name="node">The node to parse for Message blocks.</param>
        private void GetMessageTree( XmlNode node )
        {
            if ( string.Compare( "message", node.LocalName, true ) == 0 )
            {
                string code = string.Empty, text = string.Empty;
                foreach ( XmlNode child in node.ChildNodes )
                {
                    if ( string.Compare( "code", child.LocalName, true ) == 0 )
                    {
                        code = child.InnerText;
                    }
                    else if ( string.Compare( "text", child.LocalName, true ) == 0 )
                    {
                        text = child.InnerText;
                    }
                }

                // A message without both a code and a text is dropped entirely.
                if ( !string.IsNullOrEmpty( code ) && !string.IsNullOrEmpty( text ) )
                {
                    messages.Add( new KeyValuePair<string, string>( code, text ) );
                    // Only the first complete message sets the reason fields; later ones are just
                    // appended to Messages.
                    if ( string.IsNullOrEmpty( reasonCode ) && string.IsNullOrEmpty( reasonText ) )
                    {
                        reasonCode = code;
                        reasonText = text;
                    }
                }
            }
        }


        private static void SafeAddValue( Dictionary<string,object> dictionary, string key, object value )
        {
            // If the key already exists, we need to create a
            // collection and assign the value to that collection.
            if ( dictionary.ContainsKey( key ) )
            {
                // see if it already contains a collection
                Collection<object> oldValue = dictionary[key] as Collection<object>;

                // if the old value is not a collection, cut it a new collection.
                if ( null == oldValue )
                {
                    // With repeated siblings such as <id>1</id><id>2</id><id>3</id>, the second
                    // one turns the stored "1" into a collection ["1","2"], and the third is
                    // appended to it.
                    object v = dictionary[key];
                    oldValue = new Collection<object>();
                    oldValue.Add( v );
                    dictionary[key] = oldValue;
                }

                // then add it to the collection.
                oldValue.Add( value );
            }
            else
            {
                dictionary.Add( key, value );
            }
        }

        
        /// <summary>
        /// Walks a slash-separated path such as "a/b/c" through nested dictionaries and returns the
        /// trimmed string at the last segment; a missing key, a repeated-element collection, or a
        /// dictionary at the last segment all yield an empty string.
        /// </summary>
        private string GetValueFromTree( string valuePath )
        {
            string value = string.Empty;

            // Break the string on the /
            string[] path = valuePath.Split('/');
            Dictionary<string,object> holder = values;

            for ( int index = 0; index < path.Length; index++ )
            {
                if ( !holder.ContainsKey( path[index] ) ) { break; }

                object obj = holder[path[index]];
                bool itemIsLast = ( index == path.Length - 1 );
                bool itemIsDictionary = obj is Dictionary<string, object>;
                bool itemIsString = ( obj is System.String );

                // Collections stop the walk, so values under repeated elements cannot be reached
                // by path.
                if ( !itemIsString && !itemIsDictionary ) { break; }
                else if (!itemIsDictionary && itemIsLast )
                {
                    value = (string)holder[path[index]];
                    if ( !string.IsNullOrEmpty( value ) )
                    {
                        value = value.Trim();
                    }
                    else
                    {
                        value = string.Empty;
                    }
                }
                else if ( itemIsDictionary && !itemIsLast )
                {
                    holder = (Dictionary<string, object>)holder[path[index]];
                }
                else { break; }
            }

            return value;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        private CimRequestBase parent;
        private Dictionary<string, object> values;
        private List<KeyValuePair<string, string>> messages;
        private string requestText;
        private XmlDocument responseXml;
        private string requestRootElement;
        private bool errorsOccurred;

        private GatewayResponseResultCode result;

        private string reasonCode;
        private string reasonText;

        private string transactionId;

        private string referenceId;

        private object data;
    }
}
