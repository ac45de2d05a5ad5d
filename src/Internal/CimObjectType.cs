/*
 * Kinds of gateway object a request can describe; Unknown is zero, the default.
 */
namespace BraneLia.CimLib.Internal
{
    internal enum CimObjectType
    {
        Unknown = 0,
        CustomerProfile,
        PaymentProfile,
        CustomerAddress,
        TransactionRequest,
        OrderLineItem,
        ExtendedAmount
    }
}
