namespace BraneLia.CimLib {
    /// <summary>Types of electronic checks.</summary>
    public enum ECheckType : int {
        /// <summary>Unknown check type.</summary>
        Unknown = 0,
        /// <summary>Cash concentration or disbursement.</summary>
        CCD = 1,
        /// <summary>Prearranged payment and deposit.</summary>
        PPD = 2,
        /// <summary>Telephone initiated.</summary>
        TEL = 3,
        /// <summary>Internet initiated.</summary>
        WEB = 4,
        /// <summary>Accounts receivable conversion.</summary>
        ARC = 5,
        /// <summary>Back office conversion.</summary>
        BOC = 6,
    }
}
