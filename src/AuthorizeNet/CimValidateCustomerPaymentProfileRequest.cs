/*
 * Writes a validate-payment-profile request as four flat elements under the parent, after the base
 * class's nodes: customer profile id, payment profile id, customer address id and validation mode,
 * with no wrapper element. The reply is always handled as carrying a direct response, whatever
 * validation mode was set.
 */
using System.Xml;
using BraneLia.CimLib;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>validate an existing customer payment profile using the CIM prototype test server. This request is not used with pprod or live CIM systems.</summary>
    /// <remarks>This request always returns a direct response.</remarks>
    internal class CimValidateCustomerPaymentProfileRequest : CimPaymentProfileRequestBase
    {
        //////////////////////////////////////////////////////////////////////
        // internal methods
        //--------------------------------------------------------------------
        internal CimValidateCustomerPaymentProfileRequest(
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
            // The elements appear in the document in the order of these calls, so moving a call
            // moves its element in the request.
            AppendValueElement(nodeParent, PropertyId.ValidatePaymentProfile_customerProfileId, ref anyNodesAppended);
            AppendValueElement(nodeParent, PropertyId.ValidatePaymentProfile_customerPaymentProfileId, ref anyNodesAppended);
            AppendValueElement(nodeParent, PropertyId.ValidatePaymentProfile_customerAddressId, ref anyNodesAppended);
            AppendValueElement(nodeParent, PropertyId.ValidatePaymentProfile_validationMode, ref anyNodesAppended);
        }

        //////////////////////////////////////////////////////////////////////
        // protected and private methods
        
        //--------------------------------------------------------------------
        protected override bool ContainsDirectResponse
        {
            // Unlike the update-payment-profile request, which reads the validation mode, this
            // answer is fixed. The response is therefore handled as a direct response even when no
            // validationMode value was set.
            get { return true; }
        }
    }
}
