/*
 * Delimiter, encapsulator and escape tokens for parsing a transaction response, given both as
 * strings and as chars; the escaped forms put a backslash before the token.
 */
namespace BraneLia.CimLib.Internal
{
    internal static class TransactionResponseParsingConstants
    {
        internal const string ResponseDelimiter = ",";
        internal const string ResponseEncapsulator = "|";
        internal const string EscapeVal = "\\";
        internal const char ResponseDelimiterChar = ',';
        internal const char ResponseEncapsulatorChar = '|';
        internal const char EscapeValChar = '\\';
        internal const string EscapedEscapeVal = @"\\";
        internal const string EscapedEncapsulator = @"\|";
    }
}
