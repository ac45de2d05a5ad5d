namespace BraneLia.CimLib {
    /// <summary>Types of requests sent to the gateway.</summary>
    public enum CimServiceRequestType : int {
        /// <summary>Unknown request.</summary>
        Unknown = 0,
        /// <summary>Create customer payment profile.</summary>
        CreateCustomerPaymentProfile = 1,
        /// <summary>Create customer profile.</summary>
        CreateCustomerProfile = 2,
        /// <summary>Create customer profile transaction.</summary>
        CreateCustomerProfileTransaction = 3,
        /// <summary>Create customer shipping address.</summary>
        CreateCustomerShippingAddress = 4,
        /// <summary>Delete customer payment profile.</summary>
        DeleteCustomerPaymentProfile = 5,
        /// <summary>Delete customer profile.</summary>
        DeleteCustomerProfile = 6,
        /// <summary>Delete customer shipping address.</summary>
        DeleteCustomerShippingAddress = 7,
        /// <summary>Get customer payment profile.</summary>
        GetCustomerPaymentProfile = 8,
        /// <summary>Get customer profile.</summary>
        GetCustomerProfile = 9,
        /// <summary>Get customer profile ids.</summary>
        GetCustomerProfileIds = 10,
        /// <summary>Get customer shipping address.</summary>
        GetCustomerShippingAddress = 11,
        /// <summary>Update customer payment profile.</summary>
        UpdateCustomerPaymentProfile = 12,
        /// <summary>Update customer profile.</summary>
        UpdateCustomerProfile = 13,
        /// <summary>Update customer shipping address.</summary>
        UpdateCustomerShippingAddress = 14,
        /// <summary>Validate customer payment profile.</summary>
        ValidateCustomerPaymentProfile = 15,
    }
}
