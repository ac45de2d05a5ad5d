/*
 * Maps request property ids to XML element names and holds the values a request carries for those
 * properties. PropertyIdToXmlTagMap is one static table read through GetXmlTag. PropertyValues is
 * keyed by PropertyId and only accepts ids found in the PropertyDescriptors it was built with, and
 * it wraps each value in a PropertyValue that reads its id, element name and data type from that
 * descriptor. RequestQueueEntry and RequestSubmittedEventArgs each bundle a request with a Guid,
 * the first alongside the requesting CimLibObjectBase and the second alongside the
 * GatewayResponse.
 */
namespace BraneLia.CimLib.Common {
    using System;
    using System.Collections.Generic;

    using BraneLia.CimLib.Interfaces;

    /// <summary>
    /// Subclass of InitializableDictionary which maps PropertyIds to XML element names
    /// </summary>
    internal class PropertyIdToXmlTagDictionary : InitializableDictionary<PropertyId, string>
    {
        /// <summary>
        /// Passes the pair array straight to the InitializableDictionary base constructor, which
        /// does the loading, so this subclass exists only to fix the key and value types.
        /// </summary>
        internal PropertyIdToXmlTagDictionary(KeyValuePair<PropertyId, string>[] initialValues) : base(initialValues) {}
    }

    /// <summary>
    /// Static class which returns the XML tag associated with a specific PropertyId value
    /// </summary>
    internal static class PropertyIdToXmlTagMap
    {
        /// <summary>
        /// Built once as a static readonly field, so every caller shares this single instance. Keys
        /// are unique, but tag names repeat across groups: "customerProfileId" serves four
        /// different ids and "state" serves both the driver's license and address ids. A tag alone
        /// therefore cannot be turned back into an id. Some tags also differ from a similar id's
        /// name: ValidatePaymentProfile_customerAddressId maps to "customerShippingAddressId",
        /// while PaymentRequest_ShippingAddressId maps to "customerAddressId".
        /// </summary>
        public static readonly PropertyIdToXmlTagDictionary Map = new PropertyIdToXmlTagDictionary(
                new KeyValuePair<PropertyId, string>[] {
                    new KeyValuePair<PropertyId, string>(PropertyId.Authentication_MerchantId, "name"),
                    new KeyValuePair<PropertyId, string>(PropertyId.Authentication_TransactionKey, "transactionKey"),
                    new KeyValuePair<PropertyId, string>(PropertyId.General_ReferenceId, "refId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerProfile_CustomerProfileId, "customerProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerProfile_MerchantCustomerId, "merchantCustomerId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerProfile_Description, "description"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerProfile_Email, "email"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerProfile_ValidationMode, "validationMode"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerProfileId, "customerProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerPaymentProfileId, "customerPaymentProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerType, "customerType"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CreditCardNumber, "cardNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CreditCardExpiration, "expirationDate"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_BankAccountType, "accountType"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_BankNameOnAccount, "nameOnAccount"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_ECheckType, "echeckType"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_BankName, "bankName"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_BankRoutingNumber, "routingNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_BankAccountNumber, "accountNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_ValidationMode, "validationMode"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, "dateOfBirth"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerDriversLicenseNumber, "number"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerDriversLicenseState, "state"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerTaxId, "taxId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_FirstName, "firstName"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_LastName, "lastName"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Company, "company"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Address, "address"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_City, "city"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_State, "state"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Zip, "zip"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Country, "country"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_PhoneNumber, "phoneNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_FaxNumber, "faxNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_CustomerProfileId, "customerProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_AddressId, "customerAddressId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_FirstName, "firstName"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_LastName, "lastName"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Company, "company"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Address, "address"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_City, "city"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_State, "state"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Zip, "zip"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Country, "country"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_PhoneNumber, "phoneNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_FaxNumber, "faxNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_Amount, "amount"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ExtendedAmount_Amount, "amount"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ExtendedAmount_Name, "name"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ExtendedAmount_Description, "description"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_ID, "itemID"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_Name, "name"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_Description, "description"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_Quantity, "quantity"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_UnitPrice, "unitPrice"),
                    new KeyValuePair<PropertyId, string>(PropertyId.OrderLineItem_IsTaxable, "taxable"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_CustomerProfileId, "customerProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_CustomerPaymentProfileId, "customerPaymentProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_ShippingAddressId, "customerAddressId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_InvoiceNumber, "invoiceNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_Description, "description"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_PurchaseOrderNumber, "purchaseOrderNumber"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_IsTaxExempt, "taxExempt"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_IsRecurringBilling, "recurringBilling"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_CreditCardCode, "cardCode"),
                    new KeyValuePair<PropertyId, string>(PropertyId.PaymentRequest_ApprovalCode, "approvalCode"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ValidatePaymentProfile_customerProfileId, "customerProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ValidatePaymentProfile_customerPaymentProfileId, "customerPaymentProfileId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ValidatePaymentProfile_customerAddressId, "customerShippingAddressId"),
                    new KeyValuePair<PropertyId, string>(PropertyId.ValidatePaymentProfile_validationMode, "validationMode")
        });

        /// <summary>
        /// Returns the XML tag associated with the supplied PropertyId value
        /// </summary>
        /// <param name="id">the property id number</param>
        /// <returns>the XML tag name or empty string if the parameter is invalid</returns>
        internal static string GetXmlTag(PropertyId id)
        {
            // Empty string is the result for any id that has no entry in the table, so callers get
            // "" rather than an exception.
            string result = string.Empty;

            // Checking ContainsKey before indexing avoids the KeyNotFoundException a plain
            // dictionary indexer raises for a missing key. For example,
            // PropertyId.OrderLineItem_IsTaxable finds "taxable", while an id left out of the
            // table falls through and returns "".
            if (PropertyIdToXmlTagMap.Map.ContainsKey(id))
            {
                result = PropertyIdToXmlTagMap.Map[id];
            }

            return result;
        }
    }

    /// <summary>
    /// Class which stores the values for properties associated with a request object
    /// </summary>
    internal class PropertyValue
    {
        /// <summary>
        /// Supplies Id, ElementName and DataType below. The instance keeps no copy of those, so
        /// they always reflect whatever this descriptor reports.
        /// </summary>
        private PropertyDescriptor descriptor;
        private string value;

        /// <summary>
        /// Chains to the parameterless constructor first, so value starts as string.Empty before
        /// the descriptor is assigned.
        /// </summary>
        internal PropertyValue(PropertyDescriptor descriptor) : this()
        {
            this.descriptor = descriptor;
        }

        /// <summary>
        /// Assigns value after the chained constructor has set it to string.Empty, so the argument,
        /// including a null, replaces that default.
        /// </summary>
        internal PropertyValue(PropertyDescriptor descriptor, string value) : this()
        {
            this.descriptor = descriptor;
            this.value = value;
        }

        /// <summary>
        /// Leaves descriptor null, so Id, ElementName and DataType have nothing to read from until
        /// a descriptor is supplied through another constructor.
        /// </summary>
        internal PropertyValue()
        {
            this.descriptor = null;
            this.value = string.Empty;
        }

        /// <summary>
        /// The only mutable state here. PropertyValues.HasValue treats both null and "" as no
        /// value.
        /// </summary>
        internal string Value
        {
            get
            {
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Id, ElementName and DataType all forward to the descriptor on every read.
        /// </summary>
        internal PropertyId Id
        {
            get
            {
                return descriptor.Id;
            }
        }

        internal string ElementName
        {
            get
            {
                return descriptor.ElementName;
            }
        }

        internal PropertyDataType DataType
        {
            get
            {
                return descriptor.DataType;
            }
        }
    }

    /// <summary>
    /// Class which maintains a list of PropertyValue objects by PropertyId
    /// </summary>
    internal class PropertyValues : Dictionary<PropertyId, PropertyValue>
    {
        private PropertyDescriptors descriptors;

        /// <summary>
        /// The descriptors act as the allow-list for this request: Add accepts only ids they
        /// contain and takes each value's descriptor from them.
        /// </summary>
        internal PropertyValues(PropertyDescriptors descriptors)
        {
            this.descriptors = descriptors;
        }

        /// <summary>
        /// Registers the property with an empty value, so HasValue stays false for it until Value
        /// is set to a non-empty string.
        /// </summary>
        internal void Add(PropertyId id)
        {
            this.Add(id, string.Empty);
        }

        /// <summary>
        /// Two outcomes: a known id gets a new PropertyValue stored under it, and an unknown id
        /// throws instead.
        /// </summary>
        internal void Add(PropertyId id, string value)
        {
            // The check runs against the descriptors given at construction, not against
            // PropertyIdToXmlTagMap, so an id can have a tag yet still be refused here.
            if (descriptors.ContainsKey(id))
            {
                PropertyValue propertyValue = new PropertyValue(
                                                descriptors[id],
                                                value);

                // PropertyValue is not a string, so this call binds to the inherited
                // Dictionary.Add, not the overload above. That Dictionary.Add throws
                // ArgumentException when the id is already present, so adding the same id twice
                // fails rather than overwriting. Use the indexer or Value to change an existing
                // entry.
                this.Add(id, propertyValue);
            }
            else
            {
                // Nothing is stored when this throws, so the collection is unchanged.
                throw new CimLibInvalidOperationException(
                                "Attempt to set a request property on a request that does not support it");
            }
        }

        /// <summary>
        /// Returns true only when the id is present and its value is neither null nor empty. For
        /// example, after Add(id) the stored "" gives false, and after this[id].Value = "5" it
        /// gives true. An id never added gives false instead of throwing.
        /// </summary>
        internal bool HasValue(PropertyId id)
        {
            bool result = false;

            if (this.ContainsKey(id))
            {
                PropertyValue propertyValue = this[id];

                // IsNullOrEmpty treats a whitespace-only string such as " " as a value, so that
                // case returns true.
                if (!string.IsNullOrEmpty(propertyValue.Value))
                {
                    result = true;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// A temporary object stored on the 'queue' while the storage delegate is asynchronously processing a request
    /// </summary>
    internal class RequestQueueEntry
    {
        /// <summary>
        /// Declared internal, so these three fields can be read and written directly within the
        /// assembly, not only through the read-only properties below.
        /// </summary>
        internal CimLibObjectBase requestor;
        internal ICimRequest request;
        internal Guid uniqueId;

        /// <summary>
        /// Stores the three arguments as given, with no null checks. The Guid is the only value
        /// here that tells one entry from another.
        /// </summary>
        internal RequestQueueEntry(CimLibObjectBase requestor, ICimRequest request, Guid uniqueId)
        {
            this.requestor = requestor;
            this.request = request;
            this.uniqueId = uniqueId;
        }

        /// <summary>
        /// Requestor, Request and UniqueId return the fields unchanged and have no setters.
        /// </summary>
        internal CimLibObjectBase Requestor
        {
            get
            {
                return this.requestor;
            }
        }

        internal ICimRequest Request
        {
            get
            {
                return this.request;
            }
        }

        internal Guid UniqueId
        {
            get
            {
                return this.uniqueId;
            }
        }
    }

    /// <summary>
    /// Utility event object for the RequestSubmitted event
    /// </summary>
    internal class RequestSubmittedEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are private and set only in the constructor, so instances cannot change
        /// after creation through this class.
        /// </summary>
        private ICimRequest request;
        private GatewayResponse response;
        private Guid uniqueId;

        /// <summary>
        /// Bundles the request, the response and the Guid together, so handlers receive all three
        /// in one object. The Guid has the same type as RequestQueueEntry.UniqueId, but nothing
        /// here links the two values.
        /// </summary>
        internal RequestSubmittedEventArgs(ICimRequest request, GatewayResponse response, Guid uniqueId)
        {
            this.request = request;
            this.response = response;
            this.uniqueId = uniqueId;
        }

        internal ICimRequest Request
        {
            get
            {
                return this.request;
            }
        }

        internal GatewayResponse Response
        {
            get
            {
                return this.response;
            }
        }

        internal Guid UniqueId
        {
            get
            {
                return this.uniqueId;
            }
        }
    }
}
