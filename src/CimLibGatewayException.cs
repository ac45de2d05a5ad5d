/*
 * Carries the details of a failed call to the CIM Network as an exception derived from
 * CimLibException. Only the four-argument constructor records the calling object, the request type
 * and the gateway response. The other constructors leave these at their default values, so callers
 * reading ExceptionSource or Response must allow for null.
 */
using System;

namespace BraneLia.CimLib
{
    /// <summary>
    /// Exception that is thrown when an error occurs while communicating with the
    /// CIM Network
    /// </summary>
    public class CimLibGatewayException : CimLibException
    {
        /// <summary>
        /// Set only in the four-argument constructor and never changed afterwards, because the
        /// properties have no setters.
        /// </summary>
        private CimLibObjectBase exceptionSource;
        private CimServiceRequestType requestType;
        private GatewayResponse gatewayResponse;

        public CimLibGatewayException()
        {
            this.gatewayResponse = null;
        }

        public CimLibGatewayException(string message) : base(message)
        {
        }

        public CimLibGatewayException(string message, System.Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The message goes to the base exception, and the other three arguments are stored as
        /// given, without checks.
        /// </summary>
        public CimLibGatewayException(CimLibObjectBase exceptionSource,
                                      CimServiceRequestType requestType,
                                      string message,
                                      GatewayResponse gatewayResponse) : base(message)
        {
            this.exceptionSource = exceptionSource;
            this.requestType = requestType;
            this.gatewayResponse = gatewayResponse;
        }

        /// <summary>
        /// A reference to the object that initiated the call to the CIM Network and
        /// which generated the exception
        /// </summary>
        public CimLibObjectBase ExceptionSource
        {
            get { return this.exceptionSource; }
        }


        /// <summary>
        /// The CimServiceRequest type that was sent to the CIM Network
        /// </summary>
        public CimServiceRequestType RequestType
        {
            get { return this.requestType; }
        }

        /// <summary>
        /// A reference to the gateway response object that was returned in response
        /// to the failed call
        /// </summary>
        public GatewayResponse Response
        {
            // Null when the exception was built by any other constructor, or when null was passed
            // here.
            get { return this.gatewayResponse; }
        }
    } // class CimLibGatewayException
} // namespace BraneLia.CimLib
