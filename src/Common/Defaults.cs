namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// Starting values of the library's settings.
    /// </summary>
    internal static class Defaults
    {
        /// <summary>The test gateway; the live one needs a licence.</summary>
        internal const string GatewayUrl = AuthorizeNet.CimUris.TestApi;

        /// <summary>Objects carry no user data until a caller sets some.</summary>
        internal static readonly object UserData = null;
    }
}
