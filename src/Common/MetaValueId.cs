namespace BraneLia.CimLib.Common {
    /// <summary>Meta value ids for complex types</summary>
    enum MetaValueId {
        /// <summary>Default or not yet available</summary>
        Unknown = 0,
        /// <summary>Transaction type</summary>
        TransactionType,
        /// <summary>Transaction query period</summary>
        TransactionDuplicateWindow,
        /// <summary>Transaction custom fields</summary>
        TransactionCustomFields,
        /// <summary>extended amount type</summary>
        ExtendedAmountType,
    }
}
