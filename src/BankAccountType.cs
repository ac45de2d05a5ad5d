namespace BraneLia.CimLib {
    /// <summary>Types of bank accounts.</summary>
    public enum BankAccountType : int {
        /// <summary>Unknown account type.</summary>
        Unknown = 0,
        /// <summary>Checking account.</summary>
        Checking = 1,
        /// <summary>Business checking account.</summary>
        BusinessChecking = 2,
        /// <summary>Savings account.</summary>
        Savings = 3,
    }
}
