/*
 * Writes a request to remove a customer profile: the authentication block from the base, then the
 * reference id and the profile id.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimDeleteCustomerProfileRequest : CimCustomerProfileRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimDeleteCustomerProfileRequest(BraneLia.CimLib.Interfaces.ICimService service,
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
			// Profile content fields such as email are never written by this request, only the
			// ids.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_CustomerProfileId, ref elementAppended);
		}
	}
}
