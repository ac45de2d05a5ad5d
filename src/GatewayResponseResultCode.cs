namespace BraneLia.CimLib {
    /// <summary>Result codes of a gateway response.</summary>
    public enum GatewayResponseResultCode : int {
        /// <summary>Unknown result.</summary>
        Unknown = -1,
        /// <summary>Success.</summary>
        Success = 0,
        /// <summary>Declined.</summary>
        Declined = 1,
        /// <summary>Error.</summary>
        Error = 2,
        /// <summary>Pending.</summary>
        Pending = 3,
    }
}
