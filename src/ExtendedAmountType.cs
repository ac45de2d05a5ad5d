namespace BraneLia.CimLib {
    /// <summary>Types of extended amounts.</summary>
    public enum ExtendedAmountType : int {
        /// <summary>Unknown amount type.</summary>
        Unknown = 0,
        /// <summary>Tax.</summary>
        Tax = 1,
        /// <summary>Freight.</summary>
        Freight = 2,
        /// <summary>Duty.</summary>
        Duty = 3,
    }
}
