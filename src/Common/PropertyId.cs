namespace BraneLia.CimLib.Common {
    /// <summary>
    /// Id definitions of properties and meta properties
    /// </summary>
    /// <remarks>
    /// <para>
    /// With each id must be its detailed definition.  These id's
    /// must never change, as client applications may depend on
    /// these values.
    /// </para>
    /// </remarks>
    enum PropertyId : int {
        /// <summary>Unknown or not yet loaded.</summary>
        Unknown = 0,

        /// <summary>Authentication property id 'MerchantId'.</summary>
        Authentication_MerchantId = 1,

        /// <summary>Authentication property id 'TransactionKey'.</summary>
        Authentication_TransactionKey,

        /// <summary>General property id 'ReferenceId'.</summary>
        General_ReferenceId,

        /// <summary>CustomerProfile property id 'ProfileId'.</summary>
        CustomerProfile_CustomerProfileId,

        /// <summary>CustomerProfile property id 'MerchantCustomerId'.</summary>
        CustomerProfile_MerchantCustomerId,

        /// <summary>CustomerProfile property id 'Description'.</summary>
        CustomerProfile_Description,

        /// <summary>CustomerProfile property id 'Email'.</summary>
        CustomerProfile_Email,

        /// <summary>CustomerProfile property id 'ValidationMode'.</summary>
        CustomerProfile_ValidationMode,

        /// <summary>ExtendedAmount property id 'Name'.</summary>
        ExtendedAmount_Name,

        /// <summary>ExtendedAmount property id 'Description'.</summary>
        ExtendedAmount_Description,

        /// <summary>ExtendedAmount property id 'Amount'.</summary>
        ExtendedAmount_Amount,

        /// <summary>OrderLineItem property id 'Id'.</summary>
        OrderLineItem_ID,

        /// <summary>OrderLineItem property id 'Name'.</summary>
        OrderLineItem_Name,

        /// <summary>OrderLineItem property id 'Description'.</summary>
        OrderLineItem_Description,

        /// <summary>OrderLineItem property id 'Quantity'.</summary>
        OrderLineItem_Quantity,

        /// <summary>OrderLineItem property id 'UnitPrice'.</summary>
        OrderLineItem_UnitPrice,

        /// <summary>OrderLineItem property id 'IsTaxable'.</summary>
        OrderLineItem_IsTaxable,

        /// <summary>PaymentProfile property id 'CustomerProfileId'.</summary>
        PaymentProfile_CustomerProfileId,

        /// <summary>PaymentProfile property id 'CustomerPaymentProfileId'.</summary>
        PaymentProfile_CustomerPaymentProfileId,

        /// <summary>PaymentProfile property id 'CustomerType'.</summary>
        PaymentProfile_CustomerType,

        /// <summary>PaymentProfile property id 'CreditCardNumber'.</summary>
        PaymentProfile_CreditCardNumber,

        /// <summary>PaymentProfile property id 'CreditCardExpiration'.</summary>
        PaymentProfile_CreditCardExpiration,

        /// <summary>PaymentProfile property id 'BankAccountType'.</summary>
        PaymentProfile_BankAccountType,

        /// <summary>PaymentProfile property id 'BankNameOnAccount'.</summary>
        PaymentProfile_BankNameOnAccount,

        /// <summary>PaymentProfile property id 'ECheckType'.</summary>
        PaymentProfile_ECheckType,

        /// <summary>PaymentProfile property id 'BankName'.</summary>
        PaymentProfile_BankName,

        /// <summary>PaymentProfile property id 'BankRoutingNumber'.</summary>
        PaymentProfile_BankRoutingNumber,

        /// <summary>PaymentProfile property id 'BankAccountNumber'.</summary>
        PaymentProfile_BankAccountNumber,

        /// <summary>PaymentProfile property id 'ValidationMode'.</summary>
        PaymentProfile_ValidationMode,

        /// <summary>PaymentProfile property id 'CustomerDriversLicenseDateOfBirth'.</summary>
        PaymentProfile_CustomerDriversLicenseDateOfBirth,

        /// <summary>PaymentProfile property id 'CustomerDriversLicenseNumber'.</summary>
        PaymentProfile_CustomerDriversLicenseNumber,

        /// <summary>PaymentProfile property id 'CustomerDriversLicenseState'.</summary>
        PaymentProfile_CustomerDriversLicenseState,

        /// <summary>PaymentProfile property id 'CustomerTaxId'.</summary>
        PaymentProfile_CustomerTaxId,

        /// <summary>PaymentProfile property id 'FirstName'.</summary>
        PaymentProfile_FirstName,

        /// <summary>PaymentProfile property id 'LastName'.</summary>
        PaymentProfile_LastName,

        /// <summary>PaymentProfile property id 'Company'.</summary>
        PaymentProfile_Company,

        /// <summary>PaymentProfile property id 'Address'.</summary>
        PaymentProfile_Address,

        /// <summary>PaymentProfile property id 'City'.</summary>
        PaymentProfile_City,

        /// <summary>PaymentProfile property id 'State'.</summary>
        PaymentProfile_State,

        /// <summary>PaymentProfile property id 'Zip'.</summary>
        PaymentProfile_Zip,

        /// <summary>PaymentProfile property id 'Country'.</summary>
        PaymentProfile_Country,

        /// <summary>PaymentProfile property id 'FaxNumber'.</summary>
        PaymentProfile_FaxNumber,

        /// <summary>PaymentProfile property id 'PhoneNumber'.</summary>
        PaymentProfile_PhoneNumber,

        /// <summary>CustomerAddress property id 'CustomerProfileId'.</summary>
        CustomerAddress_CustomerProfileId,

        /// <summary>CustomerAddress property id 'AddressId'.</summary>
        CustomerAddress_AddressId,

        /// <summary>CustomerAddress property id 'FirstName'.</summary>
        CustomerAddress_FirstName,

        /// <summary>CustomerAddress property id 'LastName'.</summary>
        CustomerAddress_LastName,

        /// <summary>CustomerAddress property id 'Company'.</summary>
        CustomerAddress_Company,

        /// <summary>CustomerAddress property id 'Address'.</summary>
        CustomerAddress_Address,

        /// <summary>CustomerAddress property id 'City'.</summary>
        CustomerAddress_City,

        /// <summary>CustomerAddress property id 'State'.</summary>
        CustomerAddress_State,

        /// <summary>CustomerAddress property id 'Zip'.</summary>
        CustomerAddress_Zip,

        /// <summary>CustomerAddress property id 'Country'.</summary>
        CustomerAddress_Country,

        /// <summary>CustomerAddress property id 'FaxNumber'.</summary>
        CustomerAddress_FaxNumber,

        /// <summary>CustomerAddress property id 'PhoneNumber'.</summary>
        CustomerAddress_PhoneNumber,

        /// <summary>PaymentRequest property id 'Amount'.</summary>
        PaymentRequest_Amount,

        /// <summary>PaymentRequest property id 'CustomerProfileId'.</summary>
        PaymentRequest_CustomerProfileId,

        /// <summary>PaymentRequest property id 'CustomerPaymentProfileId'.</summary>
        PaymentRequest_CustomerPaymentProfileId,

        /// <summary>PaymentRequest property id 'ShippingAddressId'.</summary>
        PaymentRequest_ShippingAddressId,

        /// <summary>PaymentRequest property id 'InvoiceNumber'.</summary>
        PaymentRequest_InvoiceNumber,

        /// <summary>PaymentRequest property id 'Description'.</summary>
        PaymentRequest_Description,

        /// <summary>PaymentRequest property id 'PurchaseOrderNumber'.</summary>
        PaymentRequest_PurchaseOrderNumber,

        /// <summary>PaymentRequest property id 'IsTaxExempt'.</summary>
        PaymentRequest_IsTaxExempt,

        /// <summary>PaymentRequest property id 'IsRecurringBilling'.</summary>
        PaymentRequest_IsRecurringBilling,

        /// <summary>PaymentRequest property id 'CreditCardCode'.</summary>
        PaymentRequest_CreditCardCode,

        /// <summary>PaymentRequest property id 'ApprovalCode'.</summary>
        PaymentRequest_ApprovalCode,

        /// <summary>PaymentProfile property id 'customerProfileId'.</summary>
        ValidatePaymentProfile_customerProfileId,

        /// <summary>PaymentProfile property id 'customerPaymentProfileId'.</summary>
        ValidatePaymentProfile_customerPaymentProfileId,

        /// <summary>PaymentProfile property id 'customerAddressId'.</summary>
        ValidatePaymentProfile_customerAddressId,

        /// <summary>PaymentProfile property id 'validationMode'.</summary>
        ValidatePaymentProfile_validationMode,

    }
}
