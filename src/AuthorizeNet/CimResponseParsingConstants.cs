namespace BraneLia.CimLib.AuthorizeNet {
    /// <summary>
    /// Known member variable elements within the responses from the gateway.
    /// </summary>
    /// <remarks>
    /// Anything changing the states of these element names need to be cascaded to <see cref="Client"/>
    /// to ensure that the single responses and batch responses are constructed and parsed consistently.
    /// </remarks>
    static class CimResponseParsingConstants {
        /// <summary>Gateway specified response separator and encapsulator (|,|).</summary>
        internal const string ResponseDelimiter = ",";
        /// <summary>Gateway specified response separator and encapsulator (|,|).</summary>
        internal const string ResponseEncapsulator = "|";
        /// <summary>Gateway specified character used to escape special member order and values (\).</summary>
        internal const string EscapeVal = "\\";
        /// <summary>Gateway specified response separator and encapsulator (|,|) character datatypes.</summary>
        internal const char ResponseDelimiterChar = ',';
        /// <summary>Gateway specified response separator and encapsulator (|,|) character datatypes.</summary>
        internal const char ResponseEncapsulatorChar = '|';
        /// <summary>Gateway specified character used to escape special member order and values (\) char.</summary>
        internal const char EscapeValChar = '\\';
        /// <summary>Gateway specified escape string to escape escape values (\\).</summary>
        internal const string EscapedEscapeVal = "\\\\";
        /// <summary>Gateway specified escape string to escape bar values (\|).</summary>
        internal const string EscapedEncapsulator = "\\|";
    }
}
