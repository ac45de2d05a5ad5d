namespace BraneLia.CimLib {
    /// <summary>Types of hashes in a direct response.</summary>
    public enum DirectResponseHashType : int {
        /// <summary>Unknown hash type.</summary>
        Unknown = 0,
        /// <summary>Authorize.Net MD5 hash.</summary>
        AuthorizeNetMD5 = 1,
    }
}
