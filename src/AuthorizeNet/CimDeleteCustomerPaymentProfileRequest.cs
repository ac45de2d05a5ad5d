/*
 * Writes a request to remove one payment profile. The base payment-profile nodes come first, then
 * the reference id, then the id of the customer profile that owns the payment profile, then the
 * payment profile id itself.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimDeleteCustomerPaymentProfileRequest : CimPaymentProfileRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimDeleteCustomerPaymentProfileRequest(BraneLia.CimLib.Interfaces.ICimService service,
			BraneLia.CimLib.Interfaces.ICimRequest parent,
			CimLibObjectBase requestingObject,
			CimServiceRequestType requestType)
			: base(service, parent, requestingObject, requestType)
		{
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestNodes(System.Xml.XmlNode nodeParent)
		{
			bool elementAppended = false;

			base.EmitRequestNodes(nodeParent);

			// The reference id comes right after the base nodes and before both ids.
			AppendValueElement(nodeParent, Common.PropertyId.General_ReferenceId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.PaymentProfile_CustomerProfileId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.PaymentProfile_CustomerPaymentProfileId, ref elementAppended);
		}
	}
}
