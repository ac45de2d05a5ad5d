namespace BraneLia.CimLib {
    /// <summary>Results of checking the hash of a direct response.</summary>
    public enum DirectResponseHashResult : int {
        /// <summary>Hash matched.</summary>
        Success = 0,
        /// <summary>Hash did not match.</summary>
        NoMatch = 1,
        /// <summary>No hash was returned.</summary>
        NoneReturned = 2,
        /// <summary>Hash checking not supported.</summary>
        NotSupported = 3,
    }
}
