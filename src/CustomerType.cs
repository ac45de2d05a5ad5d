namespace BraneLia.CimLib {
    /// <summary>Types of customers.</summary>
    public enum CustomerType : int {
        /// <summary>Unknown customer type.</summary>
        Unknown = 0,
        /// <summary>Business customer.</summary>
        Business = 1,
        /// <summary>Individual customer.</summary>
        Individual = 2,
    }
}
