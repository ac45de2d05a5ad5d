using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// Base of every gateway request. It keeps the request's values, formatted for the gateway,
    /// its meta values and its child requests; SubmitToGateway writes the XML document, posts it
    /// to the gateway and reads the reply into a GatewayXmlResponse. Subclasses give the schema
    /// and write their own nodes.
    /// </summary>
    internal abstract class CimRequestBase : XmlRequestBase, ICimRequest
    {
        protected CimServiceRequestType requestType;
        protected Dictionary<MetaValueId, object> metaValues = new Dictionary<MetaValueId, object>();

        private ICimService service;
        private ICimRequest parentRequest;
        private CimLibObjectBase requestingObject;
        private CimObjectType objectType;
        private DependentRequests dependentRequests = new DependentRequests();
        private PropertyDescriptors schema;
        private XPathHelper xpathHelper;
        private string requestText = string.Empty;

        internal CimRequestBase(ICimService service, ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType)
        {
            this.service = service;
            this.parentRequest = parent;
            this.requestingObject = requestingObject;
            this.requestType = requestType;
            this.objectType = CimRequestTypeToObjectTypeMap.GetObjectType(requestType);
        }

        /// <summary>
        /// Drops the meta values and child requests; subclasses then set the schema and an empty
        /// value set.
        /// </summary>
        public virtual void Initialize()
        {
            metaValues.Clear();
            dependentRequests.Clear();
        }

        /// <summary>Writes the request's nodes under the root element.</summary>
        internal abstract void EmitRequestNodes(XmlNode nodeParent);

        /// <summary>Writes the object's own content, as it stands inside a parent request.</summary>
        internal abstract void EmitRequestObjectContentNodes(XmlNode nodeParent, ref bool elementAppended);

        /// <summary>True when the gateway's reply carries a direct response.</summary>
        protected virtual bool ContainsDirectResponse
        {
            get { return false; }
        }

        internal PropertyDescriptors Schema
        {
            get { return schema; }
            set { schema = value; }
        }

        internal ICimService Service
        {
            get { return service; }
        }

        internal XPathHelper XPathHelper
        {
            get { return xpathHelper; }
        }

        internal object GetMetaValue(MetaValueId valueId)
        {
            object value;
            metaValues.TryGetValue(valueId, out value);
            return value;
        }

        #region ICimRequest Members

        /// <summary>
        /// Stores the value as the gateway writes it: money with two decimals, dates as yyyy-MM-dd
        /// or yyyy-MM, flags as true or false, enum values by their gateway text. A property the
        /// schema lacks throws.
        /// </summary>
        public void SetProperty(PropertyId propertyId, object value)
        {
            string text = FormatValue(propertyId, value);
            if (Values.ContainsKey(propertyId))
            {
                Values[propertyId].Value = text;
            }
            else
            {
                Values.Add(propertyId, text);
            }
        }

        public void SetMetaValue(MetaValueId valueId, object value)
        {
            metaValues[valueId] = value;
        }

        /// <summary>Drops every value, meta value and child request, as Initialize does.</summary>
        public void Clear()
        {
            Initialize();
        }

        /// <summary>
        /// Posts the request to the service's gateway and returns the reply, with the parsed data of
        /// its request type. The time of the call is added to the library's timings.
        /// </summary>
        public IGatewayResponse SubmitToGateway(CimLib cimLib)
        {
            string rootElement = CimRootXmlElementMap.GetElementForRequestType(requestType);
            if (string.IsNullOrEmpty(rootElement))
            {
                throw new CimLibInternalException(string.Format("Request type {0} cannot be sent.", requestType));
            }

            XmlDocument = new XmlDocument();
            XmlDocument.AppendChild(XmlDocument.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = XmlDocument.CreateElement(rootElement, CimSchemaConstants.ArbSchemaPath);
            XmlDocument.AppendChild(root);
            EmitRequestNodes(root);
            requestText = XmlDocument.OuterXml;

            TraceSwitch traceSwitch = TraceHelper.ConfigureTrace("global", "CimLib IT Global Tracing");
            TraceHelper.WriteLine(traceSwitch, TraceLevel.Info, string.Format("Sending {0} to {1}", rootElement, service.GatewayUrl));

            string responseText;
            Stopwatch sw = Stopwatch.StartNew();
            try
            {
                responseText = Post(service.GatewayUrl, requestText);
            }
            catch (Exception e)
            {
                TraceHelper.WriteLine(traceSwitch, TraceLevel.Error, string.Format("{0} failed: {1} - {2}", rootElement, e.GetType().Name, e.Message));
                throw;
            }
            finally
            {
                sw.Stop();
                cimLib.Wrapped.AddServiceCallTime(requestType, sw);
            }
            TraceHelper.WriteLine(traceSwitch, TraceLevel.Verbose, string.Format("Reply to {0} after {1} ms: {2}", rootElement, sw.ElapsedMilliseconds, responseText));

            XmlDocument responseXml = new XmlDocument();
            responseXml.LoadXml(responseText);
            xpathHelper = new XPathHelper(responseXml.DocumentElement);

            GatewayXmlResponse response = new GatewayXmlResponse(this, rootElement);
            response.ResponseXmlDocument = responseXml;
            response.Data = CimResponseParser.ParseResponseObject(cimLib, xpathHelper, requestType);
            return response;
        }

        public CimLibObjectBase RequestingObject
        {
            get { return requestingObject; }
        }

        public CimServiceRequestType RequestType
        {
            get { return requestType; }
        }

        public CimObjectType ObjectType
        {
            get { return objectType; }
            protected set { objectType = value; }
        }

        public ICimRequest ParentRequest
        {
            get { return parentRequest; }
        }

        public DependentRequests DependentRequests
        {
            get { return dependentRequests; }
        }

        public string RequestText
        {
            get { return requestText; }
        }

        #endregion

        #region protected methods

        /// <summary>Escapes a value for the query string of extraOptions.</summary>
        protected static string EscapeText(string text)
        {
            return Uri.EscapeDataString(text ?? string.Empty);
        }

        /// <summary>Writes merchantAuthentication with the login and transaction key.</summary>
        protected void EmitMerchantAuthentication(XmlNode nodeParent)
        {
            bool elementAppended = false;
            XmlNode nodeAuthentication = XmlDocument.CreateElement("merchantAuthentication");
            AppendValueElement(nodeAuthentication, PropertyId.Authentication_MerchantId, ref elementAppended);
            AppendValueElement(nodeAuthentication, PropertyId.Authentication_TransactionKey, ref elementAppended);
            nodeParent.AppendChild(nodeAuthentication);
        }

        /// <summary>The validation mode stored under the property; Unknown when none is.</summary>
        protected ValidationMode GetValidationMode(PropertyId propertyId)
        {
            ValidationMode validationMode = ValidationMode.Unknown;
            if (Values.HasValue(propertyId))
            {
                validationMode = (ValidationMode)EnumHelper.GetEnumValueForText(propertyId, Values[propertyId].Value, (int)ValidationMode.Unknown);
            }
            return validationMode;
        }

        /// <summary>Writes each child request of the type in an element of the given name.</summary>
        protected void EmitDependentRequestsOfType(XmlNode nodeParent, CimObjectType objectType, string elementName, ref bool elementAppended)
        {
            if (dependentRequests.ContainsKey(objectType))
            {
                foreach (ICimRequest dependentRequest in dependentRequests[objectType])
                {
                    EmitDependentRequest(nodeParent, dependentRequest, elementName, ref elementAppended);
                }
            }
        }

        /// <summary>Writes a child request's content in an element of the given name, unless it is empty.</summary>
        protected void EmitDependentRequest(XmlNode nodeParent, ICimRequest dependentRequest, string elementName, ref bool elementAppended)
        {
            CimRequestBase request = (CimRequestBase)dependentRequest;
            request.XmlDocument = XmlDocument;

            bool contentAppended = false;
            XmlNode node = XmlDocument.CreateElement(elementName);
            request.EmitRequestObjectContentNodes(node, ref contentAppended);
            if (contentAppended)
            {
                nodeParent.AppendChild(node);
                elementAppended = true;
            }
        }

        #endregion

        #region private methods

        private string FormatValue(PropertyId propertyId, object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is Enum && EnumHelper.TextMaps.ContainsKey(propertyId))
            {
                return EnumHelper.GetXmlTextForEnumValue(propertyId, Convert.ToInt32(value, CultureInfo.InvariantCulture));
            }

            PropertyDataType dataType = schema.ContainsKey(propertyId) ? schema[propertyId].DataType : PropertyDataType.Text;
            switch (dataType)
            {
                case PropertyDataType.MoneyValue:
                    return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("0.00", CultureInfo.InvariantCulture);
                case PropertyDataType.DoubleValue:
                    return Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                case PropertyDataType.BooleanValue:
                case PropertyDataType.TrueFalse:
                    return (value is bool) ? ((bool)value ? "true" : "false") : value.ToString();
                case PropertyDataType.YearMonth:
                    return (value is DateTime) ? ((DateTime)value).ToString("yyyy-MM", CultureInfo.InvariantCulture) : value.ToString();
                case PropertyDataType.YearMonthDay:
                    return (value is DateTime) ? ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : value.ToString();
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Posts the text as UTF-8 XML and returns the reply's text.</summary>
        private static string Post(Uri gatewayUrl, string text)
        {
            WebRequest request = WebRequest.Create(gatewayUrl);
            request.Method = "POST";
            request.ContentType = "text/xml";
            byte[] body = new UTF8Encoding(false).GetBytes(text);
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        #endregion
    }
}
