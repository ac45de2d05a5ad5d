/*
 * Writes a request for customer profile ids: the authentication block from the base, then the
 * profile id.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimGetCustomerProfileIdsRequest : CimCustomerProfileRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimGetCustomerProfileIdsRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			// The profile id element is written only when that value is set, so a request without
			// it carries authentication alone.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_CustomerProfileId, ref elementAppended);
		}
	}
}
