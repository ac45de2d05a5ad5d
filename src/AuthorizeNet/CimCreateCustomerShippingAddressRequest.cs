/*
 * Writes a request that adds a shipping address to a customer profile. Authentication, the
 * reference id and the profile id go at the top level, and the address fields are nested in one
 * wrapper element.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimCreateCustomerShippingAddressRequest : CimCustomerShippingAddressBase
	{
		//-----------------------------------------------------------------------------
		internal CimCreateCustomerShippingAddressRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			// CreateElement makes a detached node owned by the request's document; it appears in
			// the output only once it is appended below.
			System.Xml.XmlNode node = this.XmlDocument.CreateElement("address");
			bool childContentsAppended = false;
			EmitRequestObjectContentNodes(node, ref childContentsAppended);
			// The wrapper is attached only if at least one address field was written. For example,
			// a request with only the city set gets a wrapper holding one child, and one with no
			// address fields set gets no wrapper at all.
			if (childContentsAppended)
			{
				nodeParent.AppendChild(node);
				elementAppended = true;
			}
		}
	}
}
