namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Known root element names used by the gateway.
    /// </summary>
    static class CimRootElementConstants {
        /// <summary>Root element of the CreateCustomerPaymentProfile request.</summary>
        internal const string CreateCustomerPaymentProfileRequest = "createCustomerPaymentProfileRequest";

        /// <summary>Root element of the CreateCustomerProfile request.</summary>
        internal const string CreateCustomerProfileRequest = "createCustomerProfileRequest";

        /// <summary>Root element of the CreateCustomerProfileTransaction request.</summary>
        internal const string CreateCustomerProfileTransactionRequest = "createCustomerProfileTransactionRequest";

        /// <summary>Root element of the CreateCustomerShippingAddress request.</summary>
        internal const string CreateCustomerShippingAddressRequest = "createCustomerShippingAddressRequest";

        /// <summary>Root element of the DeleteCustomerPaymentProfile request.</summary>
        internal const string DeleteCustomerPaymentProfileRequest = "deleteCustomerPaymentProfileRequest";

        /// <summary>Root element of the DeleteCustomerProfile request.</summary>
        internal const string DeleteCustomerProfileRequest = "deleteCustomerProfileRequest";

        /// <summary>Root element of the DeleteCustomerShippingAddress request.</summary>
        internal const string DeleteCustomerShippingAddressRequest = "deleteCustomerShippingAddressRequest";

        /// <summary>Root element of the GetCustomerPaymentProfile request.</summary>
        internal const string GetCustomerPaymentProfileRequest = "getCustomerPaymentProfileRequest";

        /// <summary>Root element of the GetCustomerProfile request.</summary>
        internal const string GetCustomerProfileRequest = "getCustomerProfileRequest";

        /// <summary>Root element of the GetCustomerProfileIds request.</summary>
        internal const string GetCustomerProfileIdsRequest = "getCustomerProfileIdsRequest";

        /// <summary>Root element of the GetCustomerShippingAddress request.</summary>
        internal const string GetCustomerShippingAddressRequest = "getCustomerShippingAddressRequest";

        /// <summary>Root element of the UpdateCustomerPaymentProfile request.</summary>
        internal const string UpdateCustomerPaymentProfileRequest = "updateCustomerPaymentProfileRequest";

        /// <summary>Root element of the UpdateCustomerProfile request.</summary>
        internal const string UpdateCustomerProfileRequest = "updateCustomerProfileRequest";

        /// <summary>Root element of the UpdateCustomerShippingAddress request.</summary>
        internal const string UpdateCustomerShippingAddressRequest = "updateCustomerShippingAddressRequest";
        /// <summary>Root element of the ValidateCustomerPaymentProfile request.</summary>
        internal const string ValidateCustomerPaymentProfileRequest = "validateCustomerPaymentProfileRequest";
    }
}
