/*
 * Writes a request to remove a shipping address. Authentication comes from the base, then the
 * reference id, the customer profile id and the address id, all at the top level with no address
 * wrapper element.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimDeleteCustomerShippingAddressRequest : CimCustomerShippingAddressBase
	{
		//-----------------------------------------------------------------------------
		internal CimDeleteCustomerShippingAddressRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			AppendValueElement(nodeParent, Common.PropertyId.General_ReferenceId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_CustomerProfileId, ref elementAppended);
			// The address fields from EmitRequestObjectContentNodes are not used here; only this
			// id names the address.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_AddressId, ref elementAppended);
		}
	}
}
