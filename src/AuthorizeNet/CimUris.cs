using System;

namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Common uris used when connecting to the gateways.
    /// </summary>
    static class CimUris {
        /// <summary>The test gateway.</summary>
        internal const String TestApi = "https://apitest.authorize.net/xml/v1/request.api";
        /// <summary>The live gateway.</summary>
        internal const String LiveApi = "https://api.authorize.net/xml/v1/request.api";
        /// <summary>The default CIM gateway (live).</summary>
        internal const String DefaultApi = "https://api.authorize.net/xml/v1/request.api";
    }
}
