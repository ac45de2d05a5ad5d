using System;

namespace BraneLia.CimLib {
    /// <summary>Standard (documented) gateway URLs for this version of CIM Lib</summary>
    public static class StandardGatewayUrl {
        /// <summary>The live gateway URL.</summary>
        public readonly static Uri Live = new Uri("https://api.authorize.net/xml/v1/request.api");

        /// <summary>The test gateway URL.</summary>
        public readonly static Uri Test = new Uri("https://apitest.authorize.net/xml/v1/request.api");
    }
}
