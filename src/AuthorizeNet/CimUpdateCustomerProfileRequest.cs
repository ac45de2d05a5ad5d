/*
 * Writes an update-customer-profile request. The base class's nodes and the reference id go
 * straight under the parent, and the profile content plus the customer profile id go into a
 * profile element.
 */
using System.Xml;
using BraneLia.CimLib;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>updates an existing customer profile</summary>
    internal class CimUpdateCustomerProfileRequest : CimCustomerProfileRequestBase
    {
        //--------------------------------------------------------------------
        internal CimUpdateCustomerProfileRequest(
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

            XmlNode profileNode = XmlDocument.CreateElement("profile");
            base.EmitRequestObjectContentNodes(profileNode, ref anyNodesAppended);
            AppendValueElement(profileNode, PropertyId.CustomerProfile_CustomerProfileId, ref anyNodesAppended);

            // The flag is shared with the reference id, so the profile element is attached when
            // only the reference id was written, even if the profile element itself is empty.
            if (anyNodesAppended)
                nodeParent.AppendChild(profileNode);
        }
    }
}
