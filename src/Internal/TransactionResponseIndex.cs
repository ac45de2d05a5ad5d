/*
 * Named integer constants for looking up response values by position; numbering runs 0 to 6, then
 * jumps to 9 and 37, leaving other positions unnamed.
 */
using System.Xml.Schema;

using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
    internal class TransactionResponseIndex
    {
        internal const int Code = 0;
        internal const int Subcode = 1;
        internal const int ReasonCode = 2;
        internal const int ReasonText = 3;
        internal const int ApprovalCode = 4;
        internal const int AVSResultCode = 5;
        internal const int TransactionID = 6;
        internal const int Amount = 9;
        internal const int MD5Hash = 37;
    }
}
