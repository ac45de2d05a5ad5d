namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Known member variable names within the responses from the gateway.
    /// </summary>
    /// <remarks>
    /// Anything changing the states of these names need to be cascaded to <see cref="Client"/>
    /// to ensure that the single responses and batch responses are constructed and parsed consistently.
    /// </remarks>
    static class CimResponseValues {
        /// <summary>Gateway response reference id field name.</summary>
        internal const string refId = "refId";

        /// <summary>Gateway response message(s) field name.</summary>
        internal const string messages = "messages";
        /// <summary>Gateway response result code field name.</summary>
        internal const string resultCode = "resultCode";
        /// <summary>Gateway response message field name.</summary>
        internal const string message = "message";
        /// <summary>Gateway response message code field name.</summary>
        internal const string code = "code";
        /// <summary>Gateway response message text field name.</summary>
        internal const string text = "text";

        /// <summary>Gateway response subscription id field name.</summary>
        internal const string subscriptionId = "subscriptionId";

        /// <summary>
        /// Root name of a generic error reply; parsing has to check for it in addition to the named
        /// response roots.
        /// </summary>
        internal const string errorResponse = "ErrorResponse";
    }
}
