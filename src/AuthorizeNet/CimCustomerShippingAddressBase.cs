/*
 * Holds the shared setup for shipping-address requests. Initialize builds a schema of address,
 * profile and authentication properties and then an empty value set over it. The two emit methods
 * turn the values into XML children. Derived requests call EmitRequestNodes first so the
 * authentication block leads the request, then add their own ids, and may wrap the address fields
 * from EmitRequestObjectContentNodes in a container element. Values set before Initialize are
 * lost, because Initialize replaces the value set the emit methods read.
 */
namespace BraneLia.CimLib.AuthorizeNet
{
	internal abstract class CimCustomerShippingAddressBase : CimRequestBase
	{
		//-----------------------------------------------------------------------------
		internal CimCustomerShippingAddressBase(BraneLia.CimLib.Interfaces.ICimService service,
			BraneLia.CimLib.Interfaces.ICimRequest parent,
			CimLibObjectBase requestingObject,
			CimServiceRequestType requestType)
			: base(service, parent, requestingObject, requestType)
		{
		}

		//-----------------------------------------------------------------------------
		public override void Initialize()
		{
			// Base setup runs before the schema check, so a schema already present at that point
			// is kept rather than rebuilt.
			base.Initialize();

			// Built only when missing; CreateSchema returns a new collection on every call.
			if (this.Schema == null)
				this.Schema = CreateSchema();

			// A fresh value set every time, so calling Initialize again clears all earlier values;
			// it must come after the schema line because it is built over that schema.
			this.Values = new Common.PropertyValues(this.Schema);
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestObjectContentNodes(System.Xml.XmlNode nodeParent, ref bool elementAppended)
		{
			// The order of these calls sets the order of the child elements in the XML. The
			// customer profile id is not written here; requests that need it write it at the top
			// level, outside the address content.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_FirstName, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_LastName, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_Company, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_Address, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_City, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_State, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_Zip, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_Country, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_PhoneNumber, ref elementAppended);
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_FaxNumber, ref elementAppended);
			// The address id comes last, after all the contact fields, in every request that uses
			// this content.
			AppendValueElement(nodeParent, Common.PropertyId.CustomerAddress_AddressId, ref elementAppended);
		}

		//-----------------------------------------------------------------------------
		internal override void EmitRequestNodes(System.Xml.XmlNode nodeParent)
		{
			// Writes only the authentication block; subclasses call this before adding their own
			// nodes so it comes first.
			EmitMerchantAuthentication(nodeParent);
		}

		//-----------------------------------------------------------------------------
		internal static Common.PropertyDescriptors CreateSchema()
		{
			Common.PropertyDescriptors properties = new Common.PropertyDescriptors();

			properties.Add(Common.PropertyId.General_ReferenceId, new Common.PropertyDescriptor(Common.PropertyId.General_ReferenceId));
			properties.Add(Common.PropertyId.Authentication_MerchantId, new Common.PropertyDescriptor(Common.PropertyId.Authentication_MerchantId));
			// The authentication ids live in the same value set as the address fields, so each
			// request object carries its own credentials.
			properties.Add(Common.PropertyId.Authentication_TransactionKey, new Common.PropertyDescriptor(Common.PropertyId.Authentication_TransactionKey));
			properties.Add(Common.PropertyId.CustomerAddress_CustomerProfileId, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_CustomerProfileId));
			properties.Add(Common.PropertyId.CustomerAddress_AddressId, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_AddressId));
			properties.Add(Common.PropertyId.CustomerAddress_FirstName, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_FirstName));
			properties.Add(Common.PropertyId.CustomerAddress_LastName, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_LastName));
			properties.Add(Common.PropertyId.CustomerAddress_Company, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_Company));
			properties.Add(Common.PropertyId.CustomerAddress_Address, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_Address));
			properties.Add(Common.PropertyId.CustomerAddress_City, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_City));
			properties.Add(Common.PropertyId.CustomerAddress_State, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_State));
			properties.Add(Common.PropertyId.CustomerAddress_Zip, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_Zip));
			properties.Add(Common.PropertyId.CustomerAddress_Country, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_Country));
			// Fax is listed before phone here while the emit method writes phone first; the XML
			// order follows the emit calls.
			properties.Add(Common.PropertyId.CustomerAddress_FaxNumber, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_FaxNumber));
			properties.Add(Common.PropertyId.CustomerAddress_PhoneNumber, new Common.PropertyDescriptor(Common.PropertyId.CustomerAddress_PhoneNumber));

			return properties;
		}
	}
}
