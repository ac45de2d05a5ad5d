/*
 * Writes an update-shipping-address request. The base class's nodes, the reference id and the
 * customer profile id go directly under the parent. The address fields go into an address element
 * that is attached only if it received content.
 */
using System.Xml;
using BraneLia.CimLib;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.AuthorizeNet;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>See comments in CustomerShippingAddress class for a bit on amgiuity in the element names used in this request in relation to the element names used when processing the response.</summary>
    internal class CimUpdateCustomerShippingAddressRequest : CimCustomerShippingAddressBase
    {
        //--------------------------------------------------------------------
        internal CimUpdateCustomerShippingAddressRequest(
            Interfaces.ICimService service
            , Interfaces.ICimRequest parent
            , CimLibObjectBase requestingObject
            , CimServiceRequestType requestType
            ) : base(service, parent, requestingObject, requestType)
        { }

        //--------------------------------------------------------------------
        internal override void EmitRequestNodes(XmlNode nodeParent)
        {
            bool anyNodesAppended = false;
            
            base.EmitRequestNodes(nodeParent);
            AppendValueElement(nodeParent, PropertyId.General_ReferenceId, ref anyNodesAppended);
            AppendValueElement(nodeParent, PropertyId.CustomerAddress_CustomerProfileId, ref anyNodesAppended);

            XmlNode addressNode = XmlDocument.CreateElement("address");
            // A separate flag is used here so that attaching the address element depends only on
            // its own content, not on the reference or profile id written above. With no address
            // fields set, no address element is sent.
            bool anyShippingAddressNodesAppended = false;
            this.EmitRequestObjectContentNodes(addressNode, ref anyShippingAddressNodesAppended);

            if (anyShippingAddressNodesAppended)
            {
                nodeParent.AppendChild(addressNode);
                anyNodesAppended = true;
            }
        }
    }
}
