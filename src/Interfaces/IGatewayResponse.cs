/*
 * Result of a submitted request, linking back to it and exposing error status, result and reason
 * codes, returned data and raw request and response text.
 */
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.Interfaces
{
    internal interface IGatewayResponse
    {
        ICimRequest Parent { get; }
        bool ErrorsOccurred { get; }
        string ReferenceId { get; }
        GatewayResponseResultCode ResultCode { get; }
        string ReasonCode { get; }
        string ReasonText { get; }
        object Data { get; }
        string RequestText { get; }
        string ResponseText { get; }
    }
}
