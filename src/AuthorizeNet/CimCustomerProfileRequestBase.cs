/*
 * Serves as the shared base for customer-profile requests. It defines the profile schema, creates
 * the value set in Initialize and writes the authentication block in EmitRequestNodes.
 * EmitRequestObjectContentNodes writes the merchant customer id, description and email. Subclasses
 * call the base EmitRequestNodes first and then append their own ids, so authentication always
 * leads their requests.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal abstract class CimCustomerProfileRequestBase : CimRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimCustomerProfileRequestBase(BraneLia.CimLib.Interfaces.ICimService service,
			BraneLia.CimLib.Interfaces.ICimRequest parent,
			CimLibObjectBase requestingObject,
			CimServiceRequestType requestType)
			: base(service, parent, requestingObject, requestType)
		{
		}

		//-----------------------------------------------------------------------------
		public override void Initialize()
		{
			// Base setup first, so a schema it leaves in place is kept.
			base.Initialize();

			if (this.Schema == null)
				this.Schema = CreateSchema();

			// Replaces any earlier values; it must follow the schema line because the value set is
			// built over that schema.
			this.Values = new Common.PropertyValues(this.Schema);
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestNodes(System.Xml.XmlNode nodeParent)
		{
			// Subclasses rely on this running first so that authentication precedes their own
			// nodes.
			EmitMerchantAuthentication(nodeParent);
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestObjectContentNodes(System.Xml.XmlNode nodeParent, ref bool elementAppended)
		{
			// The profile id and validation mode are in the schema but are not written here.
			// Subclasses add the id at the top level, and this content holds only these three
			// fields, in this order.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_MerchantCustomerId, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_Description, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerProfile_Email, ref elementAppended);
		}

		//-----------------------------------------------------------------------------
		internal static Common.PropertyDescriptors CreateSchema()
		{
			Common.PropertyDescriptors properties = new Common.PropertyDescriptors();

			properties.Add(Common.PropertyId.General_ReferenceId, new Common.PropertyDescriptor(Common.PropertyId.General_ReferenceId));
			properties.Add(Common.PropertyId.Authentication_MerchantId, new Common.PropertyDescriptor(Common.PropertyId.Authentication_MerchantId));
			properties.Add(Common.PropertyId.Authentication_TransactionKey, new Common.PropertyDescriptor(Common.PropertyId.Authentication_TransactionKey));
			properties.Add(Common.PropertyId.CustomerProfile_CustomerProfileId, new Common.PropertyDescriptor(Common.PropertyId.CustomerProfile_CustomerProfileId));
			properties.Add(Common.PropertyId.CustomerProfile_MerchantCustomerId, new Common.PropertyDescriptor(Common.PropertyId.CustomerProfile_MerchantCustomerId));
			properties.Add(Common.PropertyId.CustomerProfile_Description, new Common.PropertyDescriptor(Common.PropertyId.CustomerProfile_Description));
			properties.Add(Common.PropertyId.CustomerProfile_Email, new Common.PropertyDescriptor(Common.PropertyId.CustomerProfile_Email));
			// The only entry given an explicit data type; the others use the descriptor's default.
			properties.Add(Common.PropertyId.CustomerProfile_ValidationMode, new Common.PropertyDescriptor(Common.PropertyId.CustomerProfile_ValidationMode, Common.PropertyDataType.EnumValue));

			return properties;
		}
	}
}
