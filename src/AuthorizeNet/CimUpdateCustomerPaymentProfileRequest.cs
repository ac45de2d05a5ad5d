/*
 * Writes the body of an update-payment-profile request. After the base class's nodes, the
 * reference id and customer profile id go directly under the parent, and the profile content plus
 * the payment profile id go into a paymentProfile element. One anyNodesAppended flag is passed by
 * reference through every append call, and it alone decides whether that wrapper is attached.
 * ContainsDirectResponse works out from the stored validation mode whether the reply carries a
 * direct response.
 */
using System.Xml;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>updates an existing customer payment profile for an existing customer profile.</summary>
    internal class CimUpdateCustomerPaymentProfileRequest : CimPaymentProfileRequestBase
    {
        //////////////////////////////////////////////////////////////////////
        // internal methods

        //--------------------------------------------------------------------
        internal CimUpdateCustomerPaymentProfileRequest(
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
            AppendValueElement(nodeParent, PropertyId.PaymentProfile_CustomerProfileId, ref anyNodesAppended);

            // The wrapper is built detached and joins the document only if the flag is set at the
            // end. The same flag also records the reference and customer profile ids, so the
            // wrapper is attached whenever either of those was written, even if it holds nothing
            // itself.
            XmlNode paymentProfileNode = XmlDocument.CreateElement("paymentProfile");
            this.EmitRequestObjectContentNodes(paymentProfileNode, ref anyNodesAppended);
            AppendValueElement(paymentProfileNode, PropertyId.PaymentProfile_CustomerPaymentProfileId, ref anyNodesAppended);

            if (anyNodesAppended) 
                nodeParent.AppendChild(paymentProfileNode);
        }

        //////////////////////////////////////////////////////////////////////
        // protected and private methods

        //--------------------------------------------------------------------
        protected override bool ContainsDirectResponse
        {
            get
            {
                bool directResponse = false;
                ValidationMode mode = GetValidationMode(PropertyId.PaymentProfile_ValidationMode);
                // Only liveMode and testMode give true; any other mode gives false.
                if (mode == ValidationMode.liveMode || mode == ValidationMode.testMode)
                    directResponse = true;
                return directResponse;
            }
        }
    }
}
