namespace BraneLia.CimLib {
    /// <summary>Types of CIM Lib objects.</summary>
    public enum CimLibObjectType : int {
        /// <summary>Unknown object.</summary>
        Unknown = 0,
        /// <summary>CimLib object.</summary>
        CimLib = 1,
        /// <summary>Customer address.</summary>
        CustomerAddress = 2,
        /// <summary>Customer addresses.</summary>
        CustomerAddresses = 3,
        /// <summary>Customer profile.</summary>
        CustomerProfile = 4,
        /// <summary>Customer profiles.</summary>
        CustomerProfiles = 5,
        /// <summary>Direct response data.</summary>
        DirectResponseData = 6,
        /// <summary>Extended amount.</summary>
        ExtendedAmount = 7,
        /// <summary>Gateway response.</summary>
        GatewayResponse = 8,
        /// <summary>Order line item.</summary>
        OrderLineItem = 9,
        /// <summary>Order line items.</summary>
        OrderLineItems = 10,
        /// <summary>Payment profile.</summary>
        PaymentProfile = 11,
        /// <summary>Payment profiles.</summary>
        PaymentProfiles = 12,
        /// <summary>Payment request.</summary>
        PaymentRequest = 13,
    }
}
