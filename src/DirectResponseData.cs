namespace BraneLia.CimLib
{
    using System.Linq;
    using System.Collections.Generic;
    using BraneLia.CimLib.Interfaces;
    using BraneLia.CimLib.Common;

    /// <summary>
    /// This class represents Direct Response data returned from a DPM or SIM form input request.
    /// </summary>
    public class DirectResponseData : CimLibObjectBase
    {
        /// <summary>
        /// Every public member delegates to this wrapper, so it must be set before any property or
        /// ValidateHash is used; only the constructors assign it.
        /// </summary>
        private Internal.DirectResponseDataInternal typedWrapped = null;

        /// <summary>
        /// Private Default Constructor. Should never call.
        /// </summary>
        private DirectResponseData()
        {
            // Throwing here makes sure an instance can only be built through the internal
            // constructors, which always create the wrapped internal object.
            throw new CimLibInvalidOperationException("Illeagal call of default constructor for DirectResponseData");
        }

        internal DirectResponseData(CimLib cimLib, CimLibObjectBase parent)
            : this(cimLib, parent, string.Empty)
        {
        }

        /// <summary>
        /// Defaults hasEncapsulatorChar to true, so callers that pass only text get the
        /// encapsulated parsing path.
        /// </summary>
        internal DirectResponseData(CimLib cimLib, CimLibObjectBase parent, string responseText)
            : this(cimLib, parent, responseText, true)
        {
        }
        internal DirectResponseData(CimLib cimLib, CimLibObjectBase parent, string responseText, bool hasEncapsulatorChar)
            : base(cimLib, parent, CimLibObjectType.DirectResponseData)
        {
            // A null parent is allowed; the internal object then receives a null internal parent
            // instead of failing on parent.Internal.
            this.typedWrapped = new Internal.DirectResponseDataInternal(this, cimLib.Wrapped, parent == null ? null : parent.Internal, responseText, hasEncapsulatorChar);
            // The base class exposes the same object through Internal, so both references must
            // point to this one wrapper.
            this.Internal = this.typedWrapped;
        }

        /// <summary>
        /// Indicates that there were errors in processing the request.
        /// </summary>
        public bool ErrorsOccurred
        {
            get { return this.typedWrapped.ErrorsOccurred; }
        }

        /// <summary>
        /// Returns the result of the transaction processing. Result codes are: Approved, Declined, or Error.
        /// </summary>
        public GatewayResponseResultCode Result
        {
            get { return this.typedWrapped.Result; }
        }

        /// <summary>
        /// If ErrorsOccurred is true, this returns the reason code for that error.
        /// </summary>
        public string ReasonCode
        {
            get { return this.typedWrapped.ReasonCode; }
        }

        /// <summary>
        /// If ErrorsOccurred is true, this returns the human readable reason text for the error.
        /// </summary>
        public string ReasonText
        {
            get { return this.typedWrapped.ReasonText; }
        }

        /// <summary>
        /// If the transaction processing was successfull (ErrorsOccurred is false) then this returns the approval code from the processor if we know one.
        /// </summary>
        public string ApprovalCode
        {
            get { return this.typedWrapped.ApprovalCode; }
        }

        /// <summary>
        /// If the transaction processing was successfull (ErrorsOccurred is false) then this returns a unique transaction id from the processor that can be used to locate the transaction later, if the processor supports that.
        /// </summary>
        public string TransactionId
        {
            get { return this.typedWrapped.TransactionId; }
        }

        /// <summary>
        /// Returns a full dictionary of name value pairs parsed from the direct response.  Use these name value pairs for processor specific information.
        /// </summary>
        public Dictionary<string, object> Values
        {
            get { return this.typedWrapped.Values; }
        }

        /// <summary>
        /// Returns the unparsed direct response, in case it has processor specific information that is not returned in name/value pairs.
        /// </summary>
        public string ResponseText
        {
            get { return this.typedWrapped.ResponseText; }
        }

        /// <summary>
        /// This function validates the returned hash to verify the authenticity of the response.
        /// </summary>
        /// <param name="hashType">This is the hash type that you want to validate on.</param>
        /// <param name="hashKey">This is the hash key that was created by you to authenticate the form.</param>
        /// <returns>The result of validating the hash.</returns>
        public DirectResponseHashResult ValidateHash(DirectResponseHashType hashType, string hashKey)
        {
            // The hash check is done by the internal object; this method adds no validation of its
            // own, so an empty hashKey is passed through unchanged.
            return this.typedWrapped.ValidateHash(hashType, hashKey);
        }

        /// <summary>
        /// This property returns the typed wrapped internal object.
        /// </summary>
        internal Internal.DirectResponseDataInternal Wrapped
        {
            get { return this.typedWrapped; }
        }
    }

}
