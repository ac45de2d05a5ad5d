/*
 * Writes a request to read one payment profile: the base payment-profile nodes, then the customer
 * profile id and the payment profile id.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimGetCustomerPaymentProfileRequest : CimPaymentProfileRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimGetCustomerPaymentProfileRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			// Unlike the delete request, no reference id is written here, even when one is set.
			AppendValueElement(nodeParent, Common.PropertyId.PaymentProfile_CustomerProfileId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.PaymentProfile_CustomerPaymentProfileId, ref elementAppended);
		}
	}
}
