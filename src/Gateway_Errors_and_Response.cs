namespace BraneLia.CimLib
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using BraneLia.CimLib.Interfaces;
    using BraneLia.CimLib.Common;

    /// <summary>
    /// This class represents a single error on the gateway.
    /// </summary>
    public class GatewayError
    {
        CimLibObjectBase errorSource;
        CimServiceRequestType requestType;
        GatewayResponse response;

        // Constructor
        internal GatewayError(CimLibObjectBase errorSource, CimServiceRequestType requestType, GatewayResponse response)
        {
            this.errorSource = errorSource;
            this.requestType = requestType;
            this.response = response;
        }

        /// <summary>
        /// This is the typed object that was being processed when the server error occurred.
        /// </summary>
        public CimLibObjectBase Source
        {
            get { return errorSource; }
        }

        /// <summary>
        /// This is the type of Request being made.
        /// </summary>
        public CimServiceRequestType RequestType
        {
            get { return requestType; }
        }

        /// <summary>
        /// This is the Reference Id, if used, of the gateway request.
        /// </summary>
        public string ReferenceId
        {
            get
            {
                // Errors built without a response report an empty reference id instead of
                // throwing.
                if (response == null) return string.Empty;
                return response.ReferenceId;
            }
        }

        /// <summary>
        /// This is the full response from the gateway.
        /// </summary>
        public GatewayResponse FullResponse
        {
            get { return response; }
        }
    }

    /// <summary>
    /// This class represents a collection of errors.
    /// </summary>
    public class GatewayErrors : List<GatewayError>
    {
        // Constructor
        internal GatewayErrors()
        {
        }

        /// <summary>
        /// This finds all errors that match the supplied request type.
        /// </summary>
        public List<GatewayError> FindAll(CimServiceRequestType filterRequestType)
        {
            return FindAll(filterRequestType, null, string.Empty);
        }

        /// <summary>
        /// This finds all errors that match the supplied gateway object.
        /// </summary>
        public List<GatewayError> FindAll(CimLibObjectBase source)
        {
            return FindAll(CimServiceRequestType.Unknown, source, string.Empty);
        }

        /// <summary>
        /// This finds all errors that match the supplied reference Id.
        /// </summary>
        public List<GatewayError> FindAll(string referenceId)
        {
            return FindAll(CimServiceRequestType.Unknown, null, referenceId);
        }

        /// <summary>
        /// This finds all errors that match the supplied request type and object source.
        /// </summary>
        public List<GatewayError> FindAll(CimServiceRequestType filterRequestType, CimLibObjectBase source)
        {
            return FindAll(filterRequestType, source, string.Empty);
        }

        /// <summary>
        /// This finds all errors that match the supplied request type and reference id.
        /// </summary>
        public List<GatewayError> FindAll(CimServiceRequestType filterRequestType, string referenceId)
        {
            return FindAll(filterRequestType, null, referenceId);
        }

        /// <summary>
        /// This finds all errors that match the supplied object source and reference Id.
        /// </summary>
        public List<GatewayError> FindAll(CimLibObjectBase source, string referenceId)
        {
            return FindAll(CimServiceRequestType.Unknown, source, referenceId);
        }

        /// <summary>
        /// This finds all errors that match the supplied request type, object source and reference id.
        /// </summary>
        public List<GatewayError> FindAll(CimServiceRequestType filterRequestType, CimLibObjectBase source, string referenceId)
        {
            List<GatewayError> result = new List<GatewayError>();

            // With no criteria at all the method returns an empty list, not every error; that
            // matches Matches, which rejects everything when the filter is empty.
            if (filterRequestType != CimServiceRequestType.Unknown || source != null || !string.IsNullOrEmpty(referenceId))
            {
                // This section is thread synchronized.
                lock (filter)
                {
                    try
                    {
                        // The shared filter holds all criteria used by the predicate.
                        filter.RequestType = filterRequestType;
                        filter.errorSource = source;
                        filter.ReferenceId = referenceId;

                        // Matches reads the static filter, so the criteria above must be set
                        // before this call and stay unchanged until it returns.
                        result = base.FindAll(Matches);
                    }
                    finally
                    {
                        // Make sure the filter is cleared, so there's no chance of subsequent calls to methods of this class being filtered inadvertently.
                        filter.Clear();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Nothing in this class calls this predicate; FindAll uses Matches.
        /// </summary>
        private static bool MatchesRequestType(GatewayError error) { return error.RequestType == GatewayErrors.filter.RequestType; }

        private static _FilterCriteria filter = new _FilterCriteria();

        /// <summary>
        /// This class allows the Find methods to be passed a delegate that doesn't need to find by request type.
        /// </summary>
        private class _FilterCriteria
        {
            public CimServiceRequestType RequestType = CimServiceRequestType.Unknown;
            public CimLibObjectBase errorSource = null;
            public string ReferenceId = string.Empty;

            public _FilterCriteria()
            {
                Clear();
            }

            public void Clear()
            {
                RequestType = CimServiceRequestType.Unknown;
                errorSource = null;
                ReferenceId = string.Empty;
            }

            public bool IsEmpty { get { return RequestType == CimServiceRequestType.Unknown && string.IsNullOrEmpty(ReferenceId) && null == errorSource; } }
            public bool Matches(CimServiceRequestType requestType)
            {
                // Unknown acts as a wildcard for the request type.
                return RequestType == CimServiceRequestType.Unknown || RequestType == requestType;
            }

            public bool Matches(CimLibObjectBase cimlibObject)
            {
                // A null source matches any error; otherwise Equals on the stored source decides.
                return errorSource == null || errorSource.Equals(cimlibObject);
            }

            public bool Matches(string refId)
            {
                // Reference ids are compared case-insensitively; an empty filter id matches
                // everything, including errors whose id is empty.
                return string.IsNullOrEmpty(ReferenceId) || string.Compare(ReferenceId, refId, true) == 0;
            }
        }

        private static bool Matches(GatewayError error)
        {
            bool filterMatched = false;

            if (!filter.IsEmpty)
            {
                // All three criteria must hold; each unset criterion counts as a match, so only
                // the supplied ones actually filter.
                filterMatched = filter.Matches(error.RequestType) && filter.Matches(error.Source) && filter.Matches(error.ReferenceId);
            }

            return filterMatched;
        }
    }

    /// <summary>
    /// This class represents the gateway response.
    /// </summary>
    public class GatewayResponse : CimLibObjectBase
    {
        private Internal.GatewayResponseInternal typedWrapped = null;

        /// <summary>
        /// Default Constructor. Do Not use.
        /// </summary>
        private GatewayResponse()
        {
            throw new CimLibInvalidOperationException("Should never call default constructor on GatewayResponse class.");
        }

        // Constructor 1
        internal GatewayResponse(CimLibObjectBase parent)
            : base(null, parent, CimLibObjectType.GatewayResponse)
        {
            // This constructor requires a non-null parent, unlike constructor 2.
            typedWrapped = new Internal.GatewayResponseInternal(this, parent.Internal);
            Internal = typedWrapped;

            // The base was given a null CimLib; it is taken from the internal response when that
            // one can supply it, otherwise it stays null.
            if (typedWrapped.CimLibPublic != null)
            {
                CimLib = typedWrapped.CimLibPublic;
            }
        }

        // Constructor 2
        internal GatewayResponse(CimLibObjectBase parent, IGatewayResponse serviceResponse)
            : base(null, parent, CimLibObjectType.GatewayResponse)
        {
            typedWrapped = new Internal.GatewayResponseInternal(this, parent == null ? null : parent.Internal, serviceResponse);
            Internal = typedWrapped;

            if (typedWrapped.CimLibPublic != null)
            {
                CimLib = typedWrapped.CimLibPublic;
            }
        }

        /// <summary>
        /// This tells whether or not there were any errors returned by the gateway. There maybe multiple errors that can 
        /// be retrieved from the object tree for the entire action.
        /// </summary>
        public bool ErrorsOccurred { get { return typedWrapped.ErrorsOccurred; } }

        /// <summary>
        /// This is the ReferenceId, if used, for this gateway call.
        /// </summary>
        public string ReferenceId { get { return typedWrapped.ReferenceId; } }

        /// <summary>
        /// The ReasonCode from the gateway
        /// </summary>
        public string ReasonCode { get { return typedWrapped.ReasonCode; } }

        /// <summary>
        /// The ReasonText from the gateway that explains the reason code.
        /// </summary>
        public string ReasonText { get { return typedWrapped.ReasonText; } }

        public string RequestText { get { return typedWrapped.RequestText; } }

        public string ResponseXmlText { get { return typedWrapped.ResponseXmlText; } }

        /// <summary>
        /// This property may be null depending on the API call. The setting is a strongly typed object based on the API call.
        /// </summary>
        public object ReturnData { get { return typedWrapped.ReturnData; } }

        /// <summary>
        /// Raw gateway xml describing ReturnData setting.
        /// </summary>
        public string ReturnDataXml { get { return typedWrapped.ReturnDataXml; } }

        /// <summary>
        /// This returns a summary description of the gateway error that occurred.
        /// </summary>
        public string GetFullDescription()
        {
            // Builds the text from whatever codes are present, even when ErrorsOccurred is false.
            return string.Format("Error from gateway - ReasonCode: {0}, ReasonText: {1}", ReasonCode, ReasonText);
        }

        /// <summary>
        /// This property returns the typed wrapped internal object.
        /// </summary>
        internal Internal.GatewayResponseInternal Wrapped { get { return typedWrapped; } }
    }
}
