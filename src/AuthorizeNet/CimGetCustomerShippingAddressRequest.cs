/*
 * Writes a request to read one shipping address: authentication from the base, then the customer
 * profile id and the address id, with no address wrapper.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimGetCustomerShippingAddressRequest : CimCustomerShippingAddressBase
	{
		//-----------------------------------------------------------------------------
		internal CimGetCustomerShippingAddressRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			// The profile id goes before the address id; the order of these calls is the order in
			// the XML.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_CustomerProfileId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_AddressId, ref elementAppended);
		}
	}
}
