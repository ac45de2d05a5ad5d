using System;
using System.Collections.Generic;
using System.Diagnostics;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
    /// <summary>
    /// The library's entry point: credentials, the gateway, the customer profiles, errors, the last
    /// response, tracing and timings. Without a valid licence key it runs in trial mode, against
    /// the test gateway only.
    /// </summary>
    public class CimLib : CimLibObjectBase
    {
        private CimLibInternal wrapped;

        /// <summary>Looks for a licence key file in the usual places.</summary>
        public CimLib()
            : base(null, null, CimLibObjectType.CimLib)
        {
            new CimLibInternal(this); // links itself to this object through Wrapped
        }

        /// <summary>Loads the licence key from the given file.</summary>
        public CimLib(string licenseKeyFile)
            : base(null, null, CimLibObjectType.CimLib)
        {
            new CimLibInternal(this, licenseKeyFile);
        }

        /// <summary>Uses the given licence key, when all three values are given.</summary>
        public CimLib(string licenseKey, string ownerName, string ownerEmail)
            : base(null, null, CimLibObjectType.CimLib)
        {
            new CimLibInternal(this, licenseKey, ownerName, ownerEmail);
        }

        /// <summary>Raised for each profile that PopulateFromGateway fetches.</summary>
        public event PopulateProgressEventHandler PopulateProgress;

        /// <summary>Raised when PopulateFromGateway has finished.</summary>
        public event PopulateCompletedEventHandler PopulateCompleted;

        /// <summary>Set by CimLibInternal as it starts, before anything else runs.</summary>
        internal CimLibInternal Wrapped
        {
            get { return wrapped; }
            set
            {
                wrapped = value;
                Internal = value;
                CimLib = this;
            }
        }

        /// <summary>Returns true when a handler asks to stop loading.</summary>
        internal bool OnReportLoadProgress(int total, int count, string id, GatewayResponse response)
        {
            PopulateProgressEventArgs args = new PopulateProgressEventArgs(total, count, id, response);
            PopulateProgressEventHandler handler = PopulateProgress;
            if (handler != null)
            {
                handler(this, args);
            }
            return args.Stop;
        }

        internal void OnPopulateCompleted(int total, int loaded, GatewayResponse idsResponse, Dictionary<string, GatewayResponse> errors, bool stopped)
        {
            PopulateCompletedEventHandler handler = PopulateCompleted;
            if (handler != null)
            {
                handler(this, new PopulateCompletedEventArgs(total, loaded, idsResponse, errors, stopped));
            }
        }

        // CimLib public methods that expose internal functionality

        /// <summary>The API login id given by the gateway.</summary>
        public string ApiLogin
        {
            get { return wrapped.ApiLogin; }
            set { wrapped.ApiLogin = value; }
        }

        /// <summary>The transaction key given by the gateway.</summary>
        public string TransactionKey
        {
            get { return wrapped.TransactionKey; }
            set { wrapped.TransactionKey = value; }
        }

        /// <summary>The gateway requests go to; in trial mode only the test gateway is allowed.</summary>
        public Uri GatewayUrl
        {
            get { return wrapped.GatewayUrl; }
            set { wrapped.GatewayUrl = value; }
        }

        /// <summary>The customer profiles loaded or added.</summary>
        public CustomerProfiles CustomerProfiles
        {
            get { return wrapped.CustomerProfiles; }
        }

        /// <summary>When true a gateway error throws CimLibGatewayException; otherwise it is added to GatewayErrors.</summary>
        public bool ThrowOnGatewayError
        {
            get { return wrapped.ThrowOnGatewayError; }
            set { wrapped.ThrowOnGatewayError = value; }
        }

        /// <summary>The gateway errors met while ThrowOnGatewayError was false.</summary>
        public GatewayErrors GatewayErrors
        {
            get { return wrapped.Errors; }
        }

        /// <summary>The calls made to the gateway and their times, by request type.</summary>
        public Dictionary<CimServiceRequestType, RequestTypeCallTiming> Timings
        {
            get { return wrapped.Timings; }
        }

        /// <summary>The file trace lines are written to.</summary>
        public string TraceFile
        {
            get { return wrapped.TraceFile; }
            set { wrapped.TraceFile = value; }
        }

        /// <summary>How much is traced.</summary>
        public TraceLevel TraceLevel
        {
            get { return wrapped.TraceLevel; }
            set { wrapped.TraceLevel = value; }
        }

        /// <summary>The type of the exception met while setting up tracing, if any.</summary>
        public string TraceExceptionType
        {
            get { return wrapped.TraceExceptionType; }
        }

        /// <summary>The message of the exception met while setting up tracing, if any.</summary>
        public string TraceExceptionMessage
        {
            get { return wrapped.TraceExceptionMessage; }
        }

        /// <summary>The lines traced so far.</summary>
        public List<string> TraceMessages
        {
            get { return wrapped.TraceMessages; }
        }

        /// <summary>True when a valid licence key was found.</summary>
        public bool IsLicenseKeyValid
        {
            get { return wrapped.IsLicenseKeyValid; }
        }

        /// <summary>The licence key file loaded, if any.</summary>
        public string LicenseKeyFilePath
        {
            get { return wrapped.LicenseKeyFilePath; }
        }

        /// <summary>Loads every customer profile from the gateway.</summary>
        public GatewayResponse PopulateFromGateway()
        {
            return wrapped.PopulateFromGateway();
        }

        /// <summary>Loads every customer profile from the gateway, now or when first used.</summary>
        public GatewayResponse PopulateFromGateway(PopulateFromGatewayMethod method)
        {
            return wrapped.PopulateFromGateway(method);
        }

        /// <summary>The gateway's last response.</summary>
        public GatewayResponse LastResponse
        {
            get { return wrapped.LastResponse; }
        }

        /// <summary>The type of the last request.</summary>
        public CimServiceRequestType LastRequestType
        {
            get { return wrapped.LastRequestType; }
        }

        /// <summary>A new customer profile, created on the gateway when added to CustomerProfiles.</summary>
        public CustomerProfile CreateCustomerProfile()
        {
            return wrapped.CreateCustomerProfile();
        }

        /// <summary>Fetches a customer profile from the gateway; null when it fails.</summary>
        public CustomerProfile GetCustomerProfile(string customerProfileId)
        {
            return wrapped.GetCustomerProfile(customerProfileId);
        }

        /// <summary>A new payment profile, created on the gateway when added to a profile's PaymentProfiles.</summary>
        public PaymentProfile CreatePaymentProfile()
        {
            return wrapped.CreatePaymentProfile();
        }

        /// <summary>Fetches a payment profile from the gateway; null when it fails.</summary>
        public PaymentProfile GetPaymentProfile(string customerProfileId, string paymentProfileId)
        {
            return wrapped.GetPaymentProfile(customerProfileId, paymentProfileId);
        }

        /// <summary>A new shipping address, created on the gateway when added to a profile's ShipToAddresses.</summary>
        public CustomerAddress CreateShipToAddress()
        {
            return wrapped.CreateShipToAddress();
        }

        /// <summary>Fetches a shipping address from the gateway; null when it fails.</summary>
        public CustomerAddress GetShipToAddress(string customerProfileId, string addressId)
        {
            return wrapped.GetShipToAddress(customerProfileId, addressId);
        }

        /// <summary>Charges a payment profile.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount)
        {
            return wrapped.SubmitPayment(customerProfileId, paymentProfileId, amount);
        }

        /// <summary>Charges a payment profile with a card code.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string creditCardCode)
        {
            return wrapped.SubmitPayment(customerProfileId, paymentProfileId, amount, creditCardCode);
        }

        /// <summary>Charges a payment profile for an invoice.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string invoiceNumber, string invoiceDescription)
        {
            return wrapped.SubmitPayment(customerProfileId, paymentProfileId, amount, invoiceNumber, invoiceDescription);
        }

        /// <summary>Charges a payment profile with a card code, for an invoice.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string creditCardCode, string invoiceNumber, string invoiceDescription)
        {
            return wrapped.SubmitPayment(customerProfileId, paymentProfileId, amount, creditCardCode, invoiceNumber, invoiceDescription);
        }

        /// <summary>Charges the customer's payment profile with the lowest id.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, decimal amount)
        {
            return wrapped.SubmitPayment(customerProfileId, amount);
        }

        /// <summary>Charges the customer's payment profile with the lowest id, with a card code.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string creditCardCode)
        {
            return wrapped.SubmitPayment(customerProfileId, amount, creditCardCode);
        }

        /// <summary>Charges the customer's payment profile with the lowest id, for an invoice.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string invoiceNumber, string invoiceDescription)
        {
            return wrapped.SubmitPayment(customerProfileId, amount, invoiceNumber, invoiceDescription);
        }

        /// <summary>Charges the customer's payment profile with the lowest id, with a card code, for an invoice.</summary>
        public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string creditCardCode, string invoiceNumber, string invoiceDescription)
        {
            return wrapped.SubmitPayment(customerProfileId, amount, creditCardCode, invoiceNumber, invoiceDescription);
        }

        private string DebuggerDisplay()
        {
            return wrapped.DebuggerDisplay();
        }
    }
}
