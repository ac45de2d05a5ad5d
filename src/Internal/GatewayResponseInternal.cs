/*
 * Holds the outcome of one gateway call for callers. A constructor copies the error flag, reason,
 * request and response text, reference ID and returned data out of a service response, and the
 * properties expose those copies. ReasonText, and through it GetFullDescription, appends the
 * direct response's own reason text when the returned data is a parsed direct response.
 */
using System;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;


namespace BraneLia.CimLib.Internal
{
    internal class GatewayResponseInternal : CimLibObjectInternalBase
    {
        #region Private Data Members
        bool    errorsOccurred;
        string  reasonCode;
        string  reasonText;
        string  requestText;
        string  responseXmlText;
        string  referenceId;
        object  returnData;
        string  returnDataXml;
        #endregion
        #region Construction
        /// <summary>
        /// Starts with no error and empty strings. reasonText and requestText are not set here and
        /// stay null until a service response supplies them.
        /// </summary>
        internal GatewayResponseInternal(GatewayResponse wrapper, ICimLibObjectInternal parent)
            :base(wrapper, CimLibObjectType.GatewayResponse,  parent)
        {
            errorsOccurred      = false;
            reasonCode          = String.Empty;
            responseXmlText     = String.Empty;
            referenceId         = String.Empty;
            returnData          = null;
            returnDataXml       = String.Empty;
        }

        /// <summary>
        /// Chains to the basic constructor so the defaults exist before copying; a null service
        /// response leaves those defaults in place.
        /// </summary>
        internal GatewayResponseInternal(GatewayResponse wrapper, ICimLibObjectInternal parent, IGatewayResponse serviceResponse)
            : this (wrapper, parent)
        {
            InitializeFromServiceResponse(serviceResponse);
        }
        #endregion
        #region Public Properties
        public bool ErrorsOccurred
        {
            get { return errorsOccurred; }
        }

        public string ReferenceId
        {
            get { return referenceId; }
        }

        public string ReasonCode
        {
            get { return reasonCode; }
        }

        public string ReasonText
        {
            get
            {
                string reasonFull = reasonText;

                // Only a DirectResponseData result adds detail; any other return data, or none,
                // leaves the gateway reason on its own.
                DirectResponseData directData = returnData as DirectResponseData;

                if (null != directData)
                {
                    // Example: a gateway reason "Error" and a direct response reason "Declined"
                    // give "Error : Declined".
                    reasonFull = string.Format("{0} : {1}", reasonText, directData.ReasonText);
                }

                return reasonFull;
            }
        }

        public string RequestText
        {
            get { return requestText; }
        }

        public string ResponseXmlText
        {
            get { return responseXmlText; }
        }

        public object ReturnData
        {
            get { return returnData; }
        }

        public string ReturnDataXml
        {
            get { return returnDataXml; }
        }
        #endregion

        #region Public Methods
        public string GetFullDescription()
        {
            // Uses the ReasonText property rather than the field, so the description includes any
            // direct response reason.
            return string.Format("Error from gateway - ReasonCode: {0}, ReasonText: {1}", ReasonCode, ReasonText);
        }
        #endregion
        #region Private Methods
        private void InitializeFromServiceResponse(IGatewayResponse serviceResponse)
        {
            if (null != serviceResponse)
            {
                errorsOccurred = serviceResponse.ErrorsOccurred;
                reasonCode = serviceResponse.ReasonCode;
                reasonText = serviceResponse.ReasonText;
                requestText = serviceResponse.RequestText;
                responseXmlText = serviceResponse.ResponseText;
                referenceId = serviceResponse.ReferenceId;
                // The data is stored as given, and its runtime type decides whether ReasonText
                // adds detail.
                returnData = serviceResponse.Data;
            }
        }
        #endregion
    }
}
