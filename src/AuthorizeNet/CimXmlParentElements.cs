/*
 * Holds XML element names as compile-time string constants, each value spelled exactly like its
 * field name, so code that builds or reads gateway XML can name container elements such as
 * billing, payment, order and shipping sections through a checked identifier rather than a
 * repeated literal.
 */
namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Values are case-sensitive camelCase element names; changing a value changes the element name
    /// matched or produced, while renaming a field does not.
    /// </summary>
    static class CimXmlParentElements {
        internal const string address = "address";
        internal const string bankAccount = "bankAccount";
        internal const string billTo = "billTo";
        internal const string billToAddress = "billToAddress";
        internal const string creditCard = "creditCard";
        internal const string driversLicense = "driversLicense";
        internal const string duty = "duty";
        internal const string lineItems = "lineItems";
        internal const string merchantAuthentication = "merchantAuthentication";
        internal const string order = "order";
        internal const string payment = "payment";
        internal const string paymentProfile = "paymentProfile";
        internal const string paymentProfiles = "paymentProfiles";
        internal const string profile = "profile";
        internal const string shipToList = "shipToList";
        internal const string shipping = "shipping";
        internal const string tax = "tax";
        internal const string transaction = "transaction";
    }
}
