/*
 * Writes a request to read one customer profile: authentication from the base, then the profile id
 * that names it.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal class CimGetCustomerProfileRequest : CimCustomerProfileRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimGetCustomerProfileRequest(BraneLia.CimLib.Interfaces.ICimService service,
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

			// No reference id and no profile content fields are written for this read.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_CustomerProfileId, ref elementAppended);
		}
	}
}
