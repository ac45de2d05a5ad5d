/*
 * Resolves element names from gateway XML into PropertyId values. It keeps a separate lookup table
 * for each kind of object, so the same tag can land on different properties. Each table is a
 * static readonly XmlTagToPropertyIdDictionary, filled from an array of tag/id pairs when the
 * class is first used. GetPropertyId picks a table from the CimObjectType, looks the tag up, and
 * falls back to PropertyId.Unknown. Being static, the tables are shared by every caller in the
 * process.
 */
using System.Collections.Generic;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Common
{
	internal static class XmlTagToPropertyIdMap
	{
		#region Static Constructor

		/// <summary>
		/// Static field initializers run in textual order before this body, so every table below is
		/// already built when Map is assigned here.
		/// </summary>
		static XmlTagToPropertyIdMap()
		{
			// Map is given an empty pair array, so it holds no tag of its own.
			Map = new XmlTagToPropertyIdDictionary(new KeyValuePair<string,PropertyId>[] { });
		}

		#endregion // Static Constructor

		#region Static Public API

		public static readonly XmlTagToPropertyIdDictionary Map;

		/// <summary>
		/// Tags of a customer profile. The tag customerProfileId also appears in the payment
		/// profile, address and payment request tables, and GetPropertyId tells them apart only by
		/// the object type it is given.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary CustomerProfileMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("customerProfileId", PropertyId.CustomerProfile_CustomerProfileId),
			new KeyValuePair<string, PropertyId>("merchantCustomerId", PropertyId.CustomerProfile_MerchantCustomerId),
			new KeyValuePair<string, PropertyId>("Description", PropertyId.CustomerProfile_Description),
			new KeyValuePair<string, PropertyId>("Email", PropertyId.CustomerProfile_Email),
			new KeyValuePair<string, PropertyId>("validationMode", PropertyId.CustomerProfile_ValidationMode)
		);

		/// <summary>
		/// Tags for stored payment methods. Card, bank account, driver's license, tax id and
		/// billing address fields share one flat table keyed by the element name; the license's
		/// state, whose name the billing address also uses, is keyed by its path.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary PaymentProfileMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("customerProfileId", PropertyId.PaymentProfile_CustomerProfileId),
			new KeyValuePair<string, PropertyId>("customerPaymentProfileId", PropertyId.PaymentProfile_CustomerPaymentProfileId),
			new KeyValuePair<string, PropertyId>("customerType", PropertyId.PaymentProfile_CustomerType),
			new KeyValuePair<string, PropertyId>("cardNumber", PropertyId.PaymentProfile_CreditCardNumber),
			new KeyValuePair<string, PropertyId>("expirationDate", PropertyId.PaymentProfile_CreditCardExpiration),
			new KeyValuePair<string, PropertyId>("accountType", PropertyId.PaymentProfile_BankAccountType),
			new KeyValuePair<string, PropertyId>("nameOnAccount", PropertyId.PaymentProfile_BankNameOnAccount),
			new KeyValuePair<string, PropertyId>("echeckType", PropertyId.PaymentProfile_ECheckType),
			new KeyValuePair<string, PropertyId>("bankName", PropertyId.PaymentProfile_BankName),
			new KeyValuePair<string, PropertyId>("routingNumber", PropertyId.PaymentProfile_BankRoutingNumber),
			new KeyValuePair<string, PropertyId>("accountNumber", PropertyId.PaymentProfile_BankAccountNumber),
			new KeyValuePair<string, PropertyId>("validationMode", PropertyId.PaymentProfile_ValidationMode),
			new KeyValuePair<string, PropertyId>("dateOfBirth", PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth),
			new KeyValuePair<string, PropertyId>("number", PropertyId.PaymentProfile_CustomerDriversLicenseNumber),
			new KeyValuePair<string, PropertyId>("driversLicense/state", PropertyId.PaymentProfile_CustomerDriversLicenseState),
			new KeyValuePair<string, PropertyId>("taxId", PropertyId.PaymentProfile_CustomerTaxId),
			new KeyValuePair<string, PropertyId>("firstName", PropertyId.PaymentProfile_FirstName),
			new KeyValuePair<string, PropertyId>("lastName", PropertyId.PaymentProfile_LastName),
			new KeyValuePair<string, PropertyId>("company", PropertyId.PaymentProfile_Company),
			new KeyValuePair<string, PropertyId>("address", PropertyId.PaymentProfile_Address),
			new KeyValuePair<string, PropertyId>("city", PropertyId.PaymentProfile_City),
			new KeyValuePair<string, PropertyId>("state", PropertyId.PaymentProfile_State),
			new KeyValuePair<string, PropertyId>("zip", PropertyId.PaymentProfile_Zip),
			new KeyValuePair<string, PropertyId>("country", PropertyId.PaymentProfile_Country),
			new KeyValuePair<string, PropertyId>("phoneNumber", PropertyId.PaymentProfile_PhoneNumber),
			new KeyValuePair<string, PropertyId>("faxNumber", PropertyId.PaymentProfile_FaxNumber)
		);

		/// <summary>
		/// Tags of a shipping address. Its name, company and contact tags match the billing fields
		/// of PaymentProfileMap but resolve to CustomerAddress_ ids; for example "zip" gives
		/// CustomerAddress_Zip here and PaymentProfile_Zip there.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary CustomerAddressMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("customerProfileId", PropertyId.CustomerAddress_CustomerProfileId),
			new KeyValuePair<string, PropertyId>("customerAddressId", PropertyId.CustomerAddress_AddressId),
			new KeyValuePair<string, PropertyId>("firstName", PropertyId.CustomerAddress_FirstName),
			new KeyValuePair<string, PropertyId>("lastName", PropertyId.CustomerAddress_LastName),
			new KeyValuePair<string, PropertyId>("company", PropertyId.CustomerAddress_Company),
			new KeyValuePair<string, PropertyId>("address", PropertyId.CustomerAddress_Address),
			new KeyValuePair<string, PropertyId>("city", PropertyId.CustomerAddress_City),
			new KeyValuePair<string, PropertyId>("state", PropertyId.CustomerAddress_State),
			new KeyValuePair<string, PropertyId>("zip", PropertyId.CustomerAddress_Zip),
			new KeyValuePair<string, PropertyId>("country", PropertyId.CustomerAddress_Country),
			new KeyValuePair<string, PropertyId>("phoneNumber", PropertyId.CustomerAddress_PhoneNumber),
			new KeyValuePair<string, PropertyId>("faxNumber", PropertyId.CustomerAddress_FaxNumber)
		);

		/// <summary>
		/// Selected by GetPropertyId for CimObjectType.TransactionRequest. Here the tag
		/// customerAddressId maps to PaymentRequest_ShippingAddressId.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary PaymentRequestMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("amount", PropertyId.PaymentRequest_Amount),
			new KeyValuePair<string, PropertyId>("customerProfileId", PropertyId.PaymentRequest_CustomerProfileId),
			new KeyValuePair<string, PropertyId>("customerPaymentProfileId", PropertyId.PaymentRequest_CustomerPaymentProfileId),
			new KeyValuePair<string, PropertyId>("customerAddressId", PropertyId.PaymentRequest_ShippingAddressId),
			new KeyValuePair<string, PropertyId>("invoiceNumber", PropertyId.PaymentRequest_InvoiceNumber),
			new KeyValuePair<string, PropertyId>("description", PropertyId.PaymentRequest_Description),
			new KeyValuePair<string, PropertyId>("purchaseOrderNumber", PropertyId.PaymentRequest_PurchaseOrderNumber),
			new KeyValuePair<string, PropertyId>("taxExempt", PropertyId.PaymentRequest_IsTaxExempt),
			new KeyValuePair<string, PropertyId>("recurringBilling", PropertyId.PaymentRequest_IsRecurringBilling),
			new KeyValuePair<string, PropertyId>("cardCode", PropertyId.PaymentRequest_CreditCardCode),
			new KeyValuePair<string, PropertyId>("approvalCode", PropertyId.PaymentRequest_ApprovalCode)
		);

		/// <summary>
		/// Tags for one order line item. Its name tag also occurs in ExtendedAmountMap, and
		/// description occurs in both ExtendedAmountMap and PaymentRequestMap, each resolving to
		/// that table's own id.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary OrderLineItemMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("itemID", PropertyId.OrderLineItem_ID),
			new KeyValuePair<string, PropertyId>("name", PropertyId.OrderLineItem_Name),
			new KeyValuePair<string, PropertyId>("description", PropertyId.OrderLineItem_Description),
			new KeyValuePair<string, PropertyId>("quantity", PropertyId.OrderLineItem_Quantity),
			new KeyValuePair<string, PropertyId>("unitPrice", PropertyId.OrderLineItem_UnitPrice),
			new KeyValuePair<string, PropertyId>("taxable", PropertyId.OrderLineItem_IsTaxable)
		);

		/// <summary>
		/// Three tags, all shared by name with other tables (amount, name, description); picked for
		/// CimObjectType.ExtendedAmount.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary ExtendedAmountMap = new XmlTagToPropertyIdDictionary
		(
			new KeyValuePair<string, PropertyId>("description", PropertyId.ExtendedAmount_Description),
			new KeyValuePair<string, PropertyId>("amount", PropertyId.ExtendedAmount_Amount),
			new KeyValuePair<string, PropertyId>("name", PropertyId.ExtendedAmount_Name)
		);
		
		/// <summary>
		/// Four tags for validating a payment profile; the tag customerShippingAddressId resolves
		/// to ValidatePaymentProfile_customerAddressId.
		/// </summary>
		public static readonly XmlTagToPropertyIdDictionary ValidatePaymentProfileMap = new XmlTagToPropertyIdDictionary(
			new KeyValuePair<string, PropertyId>("customerProfileId", PropertyId.ValidatePaymentProfile_customerProfileId),
			new KeyValuePair<string, PropertyId>("customerPaymentProfileId", PropertyId.ValidatePaymentProfile_customerPaymentProfileId),
			new KeyValuePair<string, PropertyId>("customerShippingAddressId", PropertyId.ValidatePaymentProfile_customerAddressId),
			new KeyValuePair<string, PropertyId>("validationMode", PropertyId.ValidatePaymentProfile_validationMode)
		);

		#endregion // Static Public API

		#region Static Internal API

		/// <summary>
		/// Translates one XML tag for the given object type into a PropertyId. Six object types
		/// have a table; any other type leaves map null, and the result stays Unknown. Example:
		/// (CustomerAddress, "zip") gives CustomerAddress_Zip. (PaymentProfile,
		/// "customerAddressId") gives Unknown because that table has no such key.
		/// </summary>
		internal static PropertyId GetPropertyId(CimObjectType objectType, string xmlTag)
		{
			// Default result for an unmapped type or an unknown tag, so callers get Unknown rather
			// than an exception.
			PropertyId ret = PropertyId.Unknown;

			XmlTagToPropertyIdDictionary map = null;

			switch (objectType)
			{
				case CimObjectType.CustomerAddress:
					map = CustomerAddressMap;
					break;

				case CimObjectType.CustomerProfile:
					map = CustomerProfileMap;
					break;

				case CimObjectType.PaymentProfile:
					map = PaymentProfileMap;
					break;

				// A transaction request reads its tags from the payment request table.
				case CimObjectType.TransactionRequest:
					map = PaymentRequestMap;
					break;

				case CimObjectType.OrderLineItem:
					map = OrderLineItemMap;
					break;

				case CimObjectType.ExtendedAmount:
					map = ExtendedAmountMap;
					break;
			}

			// The map null check covers types with no case above. ContainsKey guards the indexer,
			// so a missing tag leaves the Unknown default instead of reaching the indexer with an
			// absent key.
			if (map != null && map.ContainsKey(xmlTag))
			{
				ret = map[xmlTag];
			}

			return ret;
		}

		#endregion // Static Internal API
	}
}
