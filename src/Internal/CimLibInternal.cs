/*
 * Acts as the internal root object behind a CimLib wrapper: each constructor runs Initialize,
 * which links the wrapper and this instance, creates the customer profile collection, reads
 * version info, sets up tracing and tries to load a license key, then switches to the test gateway
 * address when no valid key results. Requests made here go through SubmitRequest, which stores the
 * last response and request type, and either throws or records an error when the gateway reports a
 * failure. The lookup and payment helpers read that stored response after their calls. Timings
 * gathers elapsed service time for each request type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal {
  internal class CimLibInternal : CimLibObjectInternalBase  {
    // members for providing public properties
    private const int DefaultPopulatePageSize = 25;
    /// <summary>
    /// Created in Initialize from the wrapper and exposed read-only; PopulateFromGateway clears and
    /// refills it in place, so callers holding the collection see the reload.
    /// </summary>
    private CustomerProfiles customerProfiles;
    private string apiLogin = string.Empty;
    private string transactionKey = string.Empty;
    /// <summary>
    /// Starts at the library default, but Initialize replaces it with the test gateway address when
    /// no valid license key is loaded. The setter only checks the license after construction.
    /// </summary>
    private Uri gatewayUrl = new Uri(Defaults.GatewayUrl);
    /// <summary>
    /// Written by SubmitRequest and reset to null by ClearLastResponse. GetPaymentProfile,
    /// GetShipToAddress and SubmitPayment read it after a call to see the outcome of the request
    /// just made.
    /// </summary>
    private GatewayResponse lastResponse;
    private CimServiceRequestType lastRequestType;
    private Queue<RequestQueueEntry> requestQueue = new Queue<RequestQueueEntry>();
    /// <summary>
    /// False by default, so gateway failures are added to errors instead of raising
    /// CimLibGatewayException.
    /// </summary>
    private bool throwOnGatewayError;

    // members for tracking gateway errors
    private GatewayErrors errors = new GatewayErrors();

    // members for licensing
    LicenseKeyFile licenseKey;

    // members for performance measurements
    Dictionary<CimServiceRequestType, RequestTypeCallTiming> timings =
      new Dictionary<CimServiceRequestType, RequestTypeCallTiming>();

    // members for tracing
    TraceSwitch traceConfig;
    /// <summary>
    /// Set from TraceHelper's configured file only when configuring tracing raised no error.
    /// Otherwise it stays empty until TraceFile is assigned.
    /// </summary>
    string traceFile = string.Empty;
    TextWriterTraceListener traceListener;
    /// <summary>
    /// This field and the next one stay empty unless TraceHelper reported an exception while
    /// configuring tracing in Initialize.
    /// </summary>
    string traceExceptionType = string.Empty;
    string traceExceptionDescription = string.Empty;
    /// <summary>
    /// Filled during Initialize and passed on to SetLicenseKey with the product name. Both stay
    /// empty if the version data cannot be read.
    /// </summary>
    string assemblyVersion = string.Empty;
    string fileVersion = string.Empty;

    public CimLibInternal(CimLib wrapper)
      : base(wrapper, CimLibObjectType.CimLib, null, null) {
      // With no key arguments, Initialize goes straight to searching for a license key file.
      Initialize(wrapper, null, null, null, null);
    }

    public CimLibInternal(CimLib wrapper, string licenseKeyFile)
      : base(wrapper, CimLibObjectType.CimLib, null, null) {
      // The file path takes precedence in Initialize. A search still follows if that file does not
      // yield a valid key.
      Initialize(wrapper, licenseKeyFile, null, null, null);
    }

    public CimLibInternal(CimLib wrapper, string licenseKey, string ownerName, string ownerEmail)
      : base(wrapper, CimLibObjectType.CimLib, null, null) {
      // The key values are used only when all three are non-empty; otherwise Initialize falls back
      // to the file search.
      Initialize(wrapper, null, licenseKey, ownerName, ownerEmail);
    }


    //
    // Public Properties
    //
    public string TransactionKey {
      get { return transactionKey; }
      set { transactionKey = value; }
    }

    public string ApiLogin {
      get { return apiLogin; }
      set { apiLogin = value; }
    }

    public Uri GatewayUrl {
      get { return gatewayUrl; }
      set {
        // Without a valid license, only the test gateway is accepted. The comparison is on the
        // absolute URI and ignores case, so a differently cased host still passes. With a valid
        // license, any value is stored unchecked.
        if (!LicenseKeyIsValid && Uri.Compare(value, new Uri("https://apitest.authorize.net/xml/v1/request.api"), UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.InvariantCultureIgnoreCase) != 0) {
            throw new CimLibInvalidOperationException(string.Format("Cannot change GatewayUrl to value other than test gateway ({0}) when using trial version.", "https://apitest.authorize.net/xml/v1/request.api"));
          }
        gatewayUrl = value; 
      }
    }

    public CustomerProfiles CustomerProfiles {
      get { return customerProfiles; }
    }

    public bool ThrowOnGatewayError {
      get { return throwOnGatewayError; }
      set { throwOnGatewayError = value; }
    }

    internal GatewayErrors Errors {
      get { return errors; }
    }

    // Performance measurement methods
    public Dictionary<CimServiceRequestType, RequestTypeCallTiming> Timings {
      get { return timings; }
    }

    // Trace methods
    public string TraceFile {
      get { return traceFile; }
      set {
        traceFile = value;
        // The field is assigned even when the path is empty or its directory does not exist. In
        // that case no listener is created and any earlier listener keeps receiving output.
        if (!string.IsNullOrEmpty(traceFile) &&
            Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(traceFile)))) {
          // OpenOrCreate does not truncate, so a shorter run overwrites the start of an older file
          // and leaves its tail. The listener of an earlier set is removed and closed.
          FileStream stream = new FileStream(traceFile, FileMode.OpenOrCreate, FileAccess.Write);
          // The new listener is built before the old one is removed, so a failure to open the file
          // leaves the previous listener in place.
          TextWriterTraceListener listener = new TextWriterTraceListener(stream);
          if (traceListener != null) {
            System.Diagnostics.Trace.Listeners.Remove(traceListener);
            traceListener.Close();
          }
          traceListener = listener;
          System.Diagnostics.Trace.Listeners.Add(listener);
        }
      }
    }

    public TraceLevel TraceLevel {
      get {
        // traceConfig is null when TraceHelper returned no switch. The level then reads as Off,
        // and the setter ignores assigned values.
        if (traceConfig == null) { return TraceLevel.Off; }
        return traceConfig.Level;
      }
      set {
        if (traceConfig != null) {
          traceConfig.Level = value;
        }
      }
    }

    public string TraceExceptionType {
      get { return traceExceptionType; }
    }

    public string TraceExceptionMessage {
      get { return traceExceptionDescription; }
    }

    public List<string> TraceMessages {
      // Returns TraceHelper's static list, so messages are not separated per CimLib instance.
      get { return TraceHelper.Messages; }
    }

    // CimLib public methods that expose internal functionality

    public bool IsLicenseKeyValid {
      get { return LicenseKeyIsValid; }
    }

    public string LicenseKeyFilePath {
      get { return licenseKey.LicenseKeyFilePath; }
    }

    public GatewayResponse PopulateFromGateway(PopulateFromGatewayMethod method) {
      // The request is created with this instance as both of its first two arguments. It asks the
      // gateway only for the customer profile ids.
      ICimRequest request = CimObjectBase<CimLib>.CreateRequest(this, this, CimServiceRequestType.GetCustomerProfileIds);
      // May throw CimLibGatewayException when ThrowOnGatewayError is set; otherwise the failure is
      // recorded in errors and returned.
      GatewayResponse response = SubmitRequest(cimLib, request, Guid.Empty);
      // On error the existing collection is left untouched, so a failed refresh keeps the
      // previously loaded profiles.
      if (!response.ErrorsOccurred) {
        bool lazyLoad = (method == PopulateFromGatewayMethod.LazyLoad);
        // The collection is cleared before loading so ids from an earlier populate do not linger.
        // If ReturnData is not a List<string>, the collection ends up empty.
        customerProfiles.Clear();
        List<string> returnData = response.ReturnData as List<string>;
        if (returnData != null) {
          customerProfiles.Wrapped.LoadFromIds(response, returnData, lazyLoad);
        }
      }
      return response;
    }

    public GatewayResponse PopulateFromGateway() {
      return PopulateFromGateway(PopulateFromGatewayMethod.Immediate);
    }

    public GatewayResponse LastResponse {
      get { return lastResponse; }
    }

    public CimServiceRequestType LastRequestType {
      get { return lastRequestType; }
    }
    /// <summary>
    /// Callers reset this before an operation so that a non-null lastResponse afterwards can only
    /// come from a request made during that operation.
    /// </summary>
    internal void ClearLastResponse() {
      lastResponse = null;
      lastRequestType = CimServiceRequestType.Unknown;
    }



    // creation methods - profiles
    public CustomerProfile CreateCustomerProfile() {
      CustomerProfile newProfile = new CustomerProfile(this.cimLib, CimServiceRequestVerb.Create);
      // not added to profile collections until saved.
      return newProfile;
    }

    // gets
    public CustomerProfile GetCustomerProfile(string customerProfileId) {
      return CustomerProfilesInternal.GetCustomerProfile(this.cimLib, customerProfileId);
    }

    // creation methods - profiles
    public PaymentProfile CreatePaymentProfile() {
      PaymentProfile newProfile = new PaymentProfile(this.CimLibPublic, null);
      // not added to profile collections until saved.
      return newProfile;
    }

    // gets
    public PaymentProfile GetPaymentProfile(string customerProfileId, string paymentProfileId) {
      PaymentProfile profile = null;
      // Clearing first means a null lastResponse after the lookup shows that no request was
      // recorded. The payment profile lookup is then still attempted.
      this.ClearLastResponse();
      CustomerProfile customerProfile = this.GetCustomerProfile(customerProfileId);
      if (customerProfile != null) {
        // Proceeds when no response was recorded or the recorded one succeeded; a failed lookup
        // response yields null.
        if ((this.lastResponse == null) || (((this.lastResponse != null) && !this.lastResponse.ErrorsOccurred))) {
          profile = PaymentProfilesInternal.GetPaymentProfile(customerProfile, paymentProfileId);
        }
      }
      return profile;
    }

    // creation methods - ship to address
    public CustomerAddress CreateShipToAddress() {
      CustomerAddress newAddress = new CustomerAddress(this.CimLibPublic, null);
      // not added to profile collections until saved.
      return newAddress;
    }

    // gets
    public CustomerAddress GetShipToAddress(string customerProfileId, string addressId) {
      CustomerAddress address = null;
      this.ClearLastResponse();
      CustomerProfile customerProfile = this.GetCustomerProfile(customerProfileId);
      if (customerProfile != null) {
        if ((this.lastResponse == null) || (((this.lastResponse != null) && !this.lastResponse.ErrorsOccurred))) {
          address = CustomerAddressesInternal.GetCustomerAddress(customerProfile, addressId);
        }
      }
      return address;
    }

    // Helper method that does it all for you.
    public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal  amount)
    {
        // Empty strings mean "not supplied" to the six-argument overload, which skips empty
        // values. A null or empty paymentProfileId triggers the lowest-id lookup.
        return SubmitPayment(customerProfileId, paymentProfileId, amount, string.Empty, string.Empty, string.Empty);
    }   
    public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string creditCardCode)
    {
        return SubmitPayment(customerProfileId, paymentProfileId, amount, creditCardCode, string.Empty, string.Empty);
    }

    public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string invoiceNumber, string invoiceDescription)
    {
        return SubmitPayment(customerProfileId, paymentProfileId, amount, string.Empty, invoiceNumber, invoiceDescription);
    }

    public GatewayResponse SubmitPayment(string customerProfileId, decimal amount)
    {
        return SubmitPayment(customerProfileId, string.Empty, amount, string.Empty, string.Empty, string.Empty);
    }

    public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string creditCardCode)
    {
        return SubmitPayment(customerProfileId, string.Empty, amount, creditCardCode, string.Empty, string.Empty);
    }

    /// <summary>
    /// The shape (string, decimal, string, string) means invoice number and description. A credit
    /// card code with an explicit payment profile uses (string, string, decimal, string) instead.
    /// </summary>
    public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string invoiceNumber, string invoiceDescription)
    {
        return SubmitPayment(customerProfileId, string.Empty, amount, string.Empty, invoiceNumber, invoiceDescription);
    }

    public GatewayResponse SubmitPayment(string customerProfileId, decimal amount, string creditCardCode, string invoiceNumber, string invoiceDescription)
    {
        return SubmitPayment(customerProfileId, string.Empty, amount, creditCardCode, invoiceNumber, invoiceDescription);
    }
    
    public GatewayResponse SubmitPayment(string customerProfileId, string paymentProfileId, decimal amount, string creditCardCode, string invoiceNumber, string invoiceDescription) 
    {
      string useProfileId = paymentProfileId;
      
      // GetLowestPaymentProfileIdOfCustomerProfileId itself throws when the customer profile
      // cannot be retrieved or has no payment profiles. The check below covers a lookup that
      // returns an empty id.
      if (string.IsNullOrEmpty(paymentProfileId))
      {
          useProfileId = GetLowestPaymentProfileIdOfCustomerProfileId(customerProfileId);
      }
      if (string.IsNullOrEmpty(useProfileId))
      {
          throw new CimLibInvalidOperationException("CustomerProfile does not have any PaymentProfiles to submit a payment with");
      }

      PaymentRequest request = new PaymentRequest(this.cimLib, customerProfileId, useProfileId);
      
      request.Amount = amount;
      
      // Optional values are assigned only when non-empty, so the request keeps its own defaults
      // for anything omitted.
      if (!string.IsNullOrEmpty(creditCardCode))
      {
          request.CreditCardCode = creditCardCode;
      }
      
      if (!string.IsNullOrEmpty(invoiceNumber))
      {
          request.OrderInvoiceNumber = invoiceNumber;
      }
      
      if (!string.IsNullOrEmpty(invoiceDescription))
      {
          request.OrderDescription = invoiceDescription;
      }
      
      request.Wrapped.Submit();
      
      // Returns lastResponse as it stands after Submit rather than a value from Submit itself.
      return this.lastResponse;
    }

    //
    // Internal properties and methods
    //
    internal bool LicenseKeyIsValid {
      // Depends on Initialize having created licenseKey; every constructor runs Initialize.
      get { return licenseKey.KeyIsValid; }
    }

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Need to catch all exceptions thrown by this method.")]
    [SuppressMessage("Microsoft.Security", "CA2102:CatchNonClsCompliantExceptionsInGeneralHandlers", Justification="Need to catch all exceptions thrown by this method.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId="0", Justification="requestor is not used on the read path.")]
    internal GatewayResponse SubmitRequest(CimLibObjectBase requestor, ICimRequest request, Guid uniqueId) {
      // A null request leaves all state unchanged and hands back the previous response, which may
      // be null.
      if (request == null) { return lastResponse; }
      ICimService service = ServiceProviderFactory.GetService(this);
      
      // The service receives this instance's current gateway address before every submit, so
      // changes to GatewayUrl take effect on the next request.
      service.GatewayUrl = gatewayUrl;

      // For UpdateCustomerProfile, LastRequestType already reads this type while SubmitToGateway
      // runs. Other types keep the previous value until the response has been stored.
      if (request.RequestType == CimServiceRequestType.UpdateCustomerProfile) {
        lastRequestType = request.RequestType;
      }
      lastResponse = new GatewayResponse(request.RequestingObject,request.SubmitToGateway(this.cimLib));
      
      // Direct response data is given the new response's internal object as its parent before the
      // response is returned.
      if (lastResponse.ReturnData != null){
        DirectResponseData direct = lastResponse.ReturnData as DirectResponseData;
          
        if (direct != null)
        {
            direct.Wrapped.Parent = lastResponse.Internal;
        }
      }
      
      lastRequestType = request.RequestType;
      // lastResponse is stored before this branch, so LastResponse shows the failing response even
      // when an exception is thrown here.
      if (lastResponse.ErrorsOccurred) {
        if (throwOnGatewayError) {
          throw new CimLibGatewayException(requestor, request.RequestType, "An error was returned from the gateway", lastResponse);
        } else {
          errors.Add(new GatewayError(requestor, request.RequestType, lastResponse));
        }
      }
      return lastResponse;
    }

    /// <summary>
    /// Accumulates per request type: the first call creates an entry with the stopwatch's elapsed
    /// time, and later calls add to it. For example, two GetCustomerProfileIds calls of 120 ms and
    /// 80 ms feed one entry.
    /// </summary>
    internal void AddServiceCallTime(CimServiceRequestType requestType, Stopwatch sw) {
      if (!Timings.ContainsKey(requestType)) {
        Timings.Add(requestType, new RequestTypeCallTiming(requestType, sw.Elapsed));
      } else {
        Timings[requestType].AddTime(sw.Elapsed);
      }
    }


    // 
    // Private methods, properties, fields
    //
    static readonly string LicensedProductName = "CimLib";
    
    private void Initialize(CimLib wrapper, string licenseKeyFilePath, string licenseKey, string ownerName, string ownerEmail) {
      // These links are set before CustomerProfiles is created from the wrapper, so the wrapper
      // already points at this instance when the collection receives it.
      parent = this;
      this.cimLib = wrapper;
      wrapper.Wrapped = this;
      this.cimLibInternal = this;
      customerProfiles = new CustomerProfiles(this.cimLib);



      // get assembly version info
      Assembly exeAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      if (exeAssembly != null) {
        AssemblyName assemblyName = exeAssembly.GetName();
        if (assemblyName != null) {
          assemblyVersion = assemblyName.Version.ToString();
        }
        FileVersionInfo version = FileVersionInfo.GetVersionInfo(exeAssembly.Location);
        if (version != null) {
          fileVersion = version.FileVersion;
        }
      }

      // now setup tracing
      string newTraceFile;
      // Returns the switch and, through the out parameter, the trace file path that TraceHelper
      // set up.
      this.traceConfig = TraceHelper.ConfigureTrace("global", "CimLib IT Global Tracing", out newTraceFile);

      if (TraceHelper.ErrorOccurred) {
        this.traceExceptionType = TraceHelper.LastException.GetType().Name;
        this.traceExceptionDescription = TraceHelper.LastException.Message;
      } else {
        this.traceFile = newTraceFile;
      }

      // notify about loading
      if (traceConfig != null && traceConfig.Level != TraceLevel.Off) {
        Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "******* CimLib (cimlib.dll) loaded {0} {1} - TraceLevel = {2} *******",
            DateTime.Today.ToShortDateString(),
            DateTime.Now.ToShortTimeString(),
            traceConfig.Level.ToString()));
      }
      if (traceConfig != null && traceConfig.TraceVerbose) {
        Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "ENTER CimLib.CimLib() - constructor"));
        Trace.Indent();
      }
      // Any exception from loading or searching for the key is caught and traced only at error
      // level, so construction continues and the license is treated by whatever state licenseKey
      // holds.
      try {
        this.licenseKey = new LicenseKeyFile();
        if (!string.IsNullOrEmpty(licenseKeyFilePath)) {
          LoadLicenseKeyFile(licenseKeyFilePath);
        } else if ((!string.IsNullOrEmpty(licenseKey)) && (!string.IsNullOrEmpty(ownerName)) && (!string.IsNullOrEmpty(ownerEmail))) {
          SetLicenseKey(licenseKey, ownerName, ownerEmail);
        }

        // if the licensKeyFilePath/licenseKey are null or invalid, attempt to find and load the licenseKeyFile
        if (!this.licenseKey.KeyIsValid) {
          this.licenseKey.FindAndLoadLicenseKeyFile(traceConfig);
        }
      } catch (Exception e) {
        if (this.traceConfig != null && this.traceConfig.TraceError) {
          Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Exception {0} - {1} at:", e.GetType().Name, e.Message));
          Trace.WriteLine(e.StackTrace);
        }
      }

      // if we didn't find a valid key, set the gatewayUrl to sandbox.
      if (!LicenseKeyIsValid) {
        // Assigns the field directly, without the setter's license check, so any default gateway
        // address is replaced with the test gateway.
        gatewayUrl = new Uri("https://apitest.authorize.net/xml/v1/request.api");
      }
      if (traceConfig != null && traceConfig.TraceVerbose) {
        Trace.Unindent();
        Trace.WriteLine(String.Format(CultureInfo.CurrentCulture, "EXIT CimLib.CimLib - constructor"));
      }
    }

    /// <summary>
    /// The boolean result is not used by Initialize, which checks licenseKey.KeyIsValid afterwards.
    /// </summary>
    private bool LoadLicenseKeyFile(string licenseKeyFilePath) {
      return licenseKey.LoadLicenseKeyFileFromPath(licenseKeyFilePath, this.traceConfig);
    }

    private bool SetLicenseKey(string licenseKey, string ownerName, string ownerEmail) {
      return this.licenseKey.SetLicenseKeyValues(licenseKey, ownerName, ownerEmail,
        CimLibInternal.LicensedProductName, this.assemblyVersion, this.fileVersion);
    }

    /// <summary>
    /// Fetches the customer profile and returns the smallest payment profile id by String.Compare,
    /// which orders text and not numbers. For ids "900" and "1000", "1000" is chosen because '1'
    /// sorts before '9'.
    /// </summary>
    private string GetLowestPaymentProfileIdOfCustomerProfileId(string customerProfileId)
    {
        CustomerProfile customerProfile = this.GetCustomerProfile(customerProfileId);

        if (customerProfile == null)
        {
            throw new CimLibInvalidOperationException(String.Format("Could not retrieve CustomerProfile with id of {0} from gateway.", customerProfileId));
        }
        else
        {
            if (customerProfile.PaymentProfiles.Count == 0)
            {
                throw new CimLibInvalidOperationException("Attempt to create a PaymentRequest on a CustomerProfile with no PaymentProfiles.  Perhaps try using CustomerProfile.CreatePaymentRequest(string paymentProfileId) instead.");
            }
            else
            {              
                string profileId = string.Empty;
                
                foreach (PaymentProfile profile in customerProfile.PaymentProfiles)
                {
                  // While profileId is still empty, the next id is taken as is. An empty first id
                  // is therefore replaced by the following one rather than winning the comparison.
                  if (string.IsNullOrEmpty(profileId))
                  {
                      profileId = profile.Id;
                  }
                  else if (String.Compare(profile.Id, profileId) < 0)
                  {
                      profileId = profile.Id;
                  }
                }

                return profileId;
            }
        }
    }

    // Used for debugger display
    internal string DebuggerDisplay() {
      // Produces text such as "Profiles=2, Errors=0, LastRequest=None". The reason code and text
      // are appended after a failed last response.
      string debugInfo = string.Empty;
      try {
        StringBuilder sLastRequest = new StringBuilder("LastRequest=None");
        if (lastResponse != null) {
          // The placeholder text is discarded once a response exists, so only the last request
          // type and its outcome remain.
          sLastRequest.Remove(0, sLastRequest.Length);
          sLastRequest.AppendFormat("LastRequest={0}, ", this.lastRequestType.ToString());
          if (lastResponse.ErrorsOccurred) { sLastRequest.AppendFormat("ERROR {0}: {1}", lastResponse.ReasonCode, lastResponse.ReasonText); }
          else { sLastRequest.Append("Success"); }
        }
        // A null error list counts as zero.
        int errCount = (this.errors != null) ? this.errors.Count : 0;
        debugInfo = string.Format("Profiles={0}, Errors={1}, {2}", customerProfiles.Count, errCount, sLastRequest.ToString());
        
      } catch (Exception ) {
        debugInfo = "CimLib"; // don't ever throw an exception from the debugger display method.
      }
      return debugInfo;
    }
  }
}
