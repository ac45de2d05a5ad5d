namespace BraneLia.CimLib.Internal
{
    // These are the codes that get returned inside the ASCII string response, not the ones in the GatewayResponseResultCode
    // Not not use this class unless you know what you are doing.
    internal static class TransactionResponseCodes
    {
        /// <summary>
        /// These values are compared against a field of the delimited reply, not against
        /// GatewayResponseResultCode.
        /// </summary>
        internal const int Approved = 1;
        internal const int Declined = 2;
        internal const int Error = 3;
        internal const int Pending = 4;
    }
}
