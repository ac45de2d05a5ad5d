namespace BraneLia.CimLib.Common {
    /// <summary>
    /// Known gateway urls.
    /// </summary>
    static class CimUrls {
        /// <summary>Test gateway url.</summary>
        internal const string Test = "https://apitest.authorize.net/xml/v1/request.api";
        /// <summary>Live gateway url.</summary>
        internal const string Live = "https://api.authorize.net/xml/v1/request.api";
    }
}
