using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

using BraneLia.CimLib;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;
using System.Runtime;

namespace BraneLia.CimLib.Internal
{
  /// <summary>
  /// Description of PaymentProfileInternal.
  /// </summary>
  internal class PaymentProfileInternal : CimObjectBase<PaymentProfile>
  {
    /// <summary>
    /// Builds the DebuggerDisplay text: each value is written after its prefix, in this order, and
    /// empty values are skipped with their prefix. With Id, First and Zip set, the result reads
    /// "12, First=Ann 02134".
    /// </summary>
    private static readonly InitializableDictionary<PropertyId, string> debuggerProperties =
        new InitializableDictionary<PropertyId, string>(
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_CustomerPaymentProfileId, "Id"),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_FirstName, ", First="),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_LastName, ", Last="),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Company, ", Company="),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Address, ", "),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_City, " "),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_State, ", "),
            new KeyValuePair<PropertyId, string>(PropertyId.PaymentProfile_Zip, " "));

    /// <summary>
    /// Default Constructor - not allowed to be used
    /// </summary>
    private PaymentProfileInternal()
    {
      // Empty
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentProfile object wrapper</param>
    /// <param name="cimLibInternal">CimLibInternal object contained by the CimLib object wrapper</param>
    /// <param name="parent">Instance of CimLibObject that is parent of this object</param>
    /// <param name="requestVerb">Specifies the service verb action</param>
    internal PaymentProfileInternal(PaymentProfile wrapper, CimLibInternal cimLibInternal, ICimLibObjectInternal parent, CimServiceRequestVerb requestVerb)
      : base(wrapper, CimLibObjectType.PaymentProfile, cimLibInternal, parent, CimObjectType.PaymentProfile, requestVerb)
    {
      // Empty
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentProfile object wrapper</param>
    /// <param name="cimLib">CimLibInternal object contained by the CimLib object wrapper</param>
    /// <param name="parent">Instance of CimLibObject that is parent of this object</param>
    internal PaymentProfileInternal(PaymentProfile wrapper, CimLibInternal cimLib, ICimLibObjectInternal parent)
      : this(wrapper, cimLib, parent, CimServiceRequestVerb.Unknown)
    {
      // Empty
    }

    /// <summary>
    /// Gets or sets the CustomerType value of this PaymentProfile (optional for requests)
    /// </summary>
    public CustomerType CustomerType
    {
      get
      {
        // Enum properties go through the object overload, so Unknown is returned whenever no value
        // has been stored yet.
        return (CustomerType) this.GetValue(PropertyId.PaymentProfile_CustomerType, CustomerType.Unknown);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_CustomerType, value);
        // Every setter marks the object dirty, even when the new value equals the old one.
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the TaxId value of this PaymentProfile (optional for requests)
    /// </summary>
    public string CustomerTaxId
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_CustomerTaxId, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CustomerTaxId, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the DriversLicenseNumber value of this PaymentProfile (optional for requests)
    /// </summary>
    public string CustomerDriversLicenseNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_CustomerDriversLicenseNumber, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CustomerDriversLicenseNumber, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the DriversLicense State value of this PaymentProfile (optional for requests)
    /// </summary>
    public string CustomerDriversLicenseState
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_CustomerDriversLicenseState, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CustomerDriversLicenseState, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the DriversLicense DateOfBirth value of this PaymentProfile (optional for requests)
    /// </summary>
    public DateTime CustomerDriversLicenseDOB
    {
      get
      {
        // DateTime.MinValue stands for "not set"; callers should test for it rather than for null.
        return GetValue(PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, DateTime.MinValue);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the CreditCardNumber value of this PaymentProfile
    /// </summary>
    public string CreditCardNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_CreditCardNumber, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CreditCardNumber, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the CreditCardExpiration value of this PaymentProfile
    /// </summary>
    public DateTime CreditCardExpiration
    {
      get
      {
        // The expiration is held as a full DateTime, and MinValue means no expiration has been
        // assigned.
        return GetValue(PropertyId.PaymentProfile_CreditCardExpiration, DateTime.MinValue);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_CreditCardExpiration, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the Bank Account Routing Number value of this PaymentProfile
    /// </summary>
    public string BankRoutingNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_BankRoutingNumber, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_BankRoutingNumber, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the Bank Account Number value of this PaymentProfile
    /// </summary>
    public string BankAccountNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentProfile_BankAccountNumber, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentProfile_BankAccountNumber, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the Bank Account Type value of this PaymentProfile
    /// </summary>
    public BankAccountType BankAccountType
    {
      get
      {
        return (BankAccountType) this.GetValue(PropertyId.PaymentProfile_BankAccountType, BankAccountType.Unknown);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_BankAccountType, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the Bank Name of this PaymentProfile
    /// </summary>
    public string BankName
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_BankName, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_BankName, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the nme on the Bank Account of this PaymentProfile
    /// </summary>
    public string BankNameOnAccount
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_BankNameOnAccount, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_BankNameOnAccount, value);
        IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the E-Check Type value of this PaymentProfile
    /// </summary>
    public ECheckType ECheckType
    {
      get
      {
        return (ECheckType) this.GetValue(PropertyId.PaymentProfile_ECheckType, ECheckType.Unknown);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_ECheckType, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the Account validation mode
    /// </summary>
    public ValidationMode ValidationMode
    {
      get
      {
        return (ValidationMode) this.GetValue(PropertyId.PaymentProfile_ValidationMode, ValidationMode.Unknown);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_ValidationMode, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the first name value of this Address
    /// </summary>
    public string FirstName
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_FirstName, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_FirstName, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the last name value of this Address
    /// </summary>
    public string LastName
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_LastName, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_LastName, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the company name value of this Address
    /// </summary>
    public string Company
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_Company, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_Company, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the street address portion of this Address
    /// </summary>
    public string StreetAddress
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_Address, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_Address, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the city of this Address
    /// </summary>
    public string City
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_City, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_City, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the state of this Address
    /// </summary>
    public string State
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_State, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_State, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the zipcode of this Address
    /// </summary>
    public string Zip
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_Zip, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_Zip, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the country of this Address
    /// </summary>
    public string Country
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_Country, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_Country, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the fax number of this Address
    /// </summary>
    public string FaxNumber
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_FaxNumber, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_FaxNumber, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Gets or sets the phone number of this Address
    /// </summary>
    public string PhoneNumber
    {
      get
      {
        return this.GetValue(PropertyId.PaymentProfile_PhoneNumber, string.Empty);
      }
      set
      {
        this.SetValue(PropertyId.PaymentProfile_PhoneNumber, value);
        this.IsDirty = true;
      }
    }

    /// <summary>
    /// Reloads this payment profile from the gateway into this instance. It needs both this Id and
    /// the parent CustomerProfile's Id, and throws CimLibInvalidOperationException otherwise, so an
    /// unsaved profile cannot be refreshed.
    /// </summary>
    public override GatewayResponse RefreshFromGateway()
    {
      GatewayResponse response = null;

      if (!string.IsNullOrEmpty(Id))
      {
        if (null != parent)
        {
          // This is a little bit different from the other internal objects that are
          // contained within a CustomerProfile (e.g. the CustomerAddress objects).  For
          // those containers, the CustomerProfile is used to manage the containers which
          // interact with the gateway - and simply pulling back a full customer profile
          // from the gateway brings in all the shipping addresses as well.  In the case
          // of the PaymentProfile, the customer profile is not responsible for managing
          // the container of PaymentProfile objects.  Therefore, the CustomerProfileInternal
          // object must pass the retrieval request to the container itself -
          // in this case to the CimLibInternal.  
          //
          // The pattern used here addresses the need to force the re-pulling of the object
          // from the gateway.

          CustomerProfileInternal internalCustomerProfile = parent as CustomerProfileInternal;
          if (internalCustomerProfile != null)
          {
            if (!string.IsNullOrEmpty(internalCustomerProfile.Id))
            {
              // CustomerProfile has a gateway ID
              PaymentProfile paymentProfile = cimLibInternal.GetPaymentProfile(internalCustomerProfile.Id, Id);
              // LastResponse is read right after the call so the caller gets the outcome of this
              // retrieval, whether it succeeded or failed.
              response = cimLibInternal.LastResponse;
              // Properties are copied only when a profile came back and no errors were reported. A
              // null response is taken as success, so a failed fetch leaves the local values
              // unchanged.
              if ((null != paymentProfile) && ((null == response) || ((null != response) && (!response.ErrorsOccurred))))
              {
                paymentProfile.Wrapped.CopyPropertiesTo(this);
              }
            }
            else
            {
              // An empty customer profile Id means the parent has not yet been created on the
              // gateway, so there is nothing to fetch against.
              throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway on PaymentProfile when parent CustomerProfile has id of 0.");
            }
          }
          else
          {
            throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway on PaymentProfile when parent object is not a CustomerProfile.");
          }
        }
        else
        {
          throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway when the object has no parent set.");
        }
      }
      else
      {
        throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway when the id = 0.");
      }

      return response;
    }

    /// <summary>
    /// Requests the gateway validate this payment profile - requires Submit() to be called
    /// </summary>
    /// <returns>GatewayResponse object</returns>
    public GatewayResponse Validate()
    {
      // An empty shipping address Id makes the overload leave customerAddressId unset.
      return this.Validate(string.Empty);
    }

    /// <summary>
    /// Requests the gateway validate this payment profile - requires Submit() to be called
    /// </summary>
    /// <param name="shippingAddressId">Set to valid shipping address objectID if validating for an existing shipping address container, otherwise cleared</param>
    /// <returns>GatewayResponse object</returns>
    public GatewayResponse Validate(string shippingAddressId)
    {
      // Validation is sent through the ordinary Submit path, so the verb must be switched before
      // Submit builds the request. The verb stays Validate afterwards.
      RequestVerb = CimServiceRequestVerb.Validate;
      // The hard cast assumes the parent is a CustomerProfileInternal. Any other parent throws
      // InvalidCastException, and a null parent throws NullReferenceException.
      SetValue(PropertyId.ValidatePaymentProfile_customerProfileId, ((CustomerProfileInternal) this.parent).Id);
      SetValue(PropertyId.ValidatePaymentProfile_customerPaymentProfileId, this.Id);

      if (!string.IsNullOrEmpty(shippingAddressId))
      {
        SetValue(PropertyId.ValidatePaymentProfile_customerAddressId, shippingAddressId);
      }

      // ValidationMode is copied into the validate-specific property because the request reads the
      // ValidatePaymentProfile_* ids, not PaymentProfile_ValidationMode.
      this.SetValue(PropertyId.ValidatePaymentProfile_validationMode, this.ValidationMode);

      return this.Submit();
    }

    /// <summary>
    /// Charges this profile without invoice data; empty strings leave the invoice number and
    /// description unset.
    /// </summary>
    public GatewayResponse SubmitPayment(decimal amount)
    {
      return this.SubmitPayment(amount, string.Empty, string.Empty);
    }

    /// <summary>
    /// Charges this payment profile for the amount given, using a fresh PaymentRequest each time.
    /// Empty invoice values are not sent.
    /// </summary>
    public GatewayResponse SubmitPayment(decimal amount, string invoiceNumber, string invoiceDescription)
    {
      PaymentRequest paymentRequest = CreatePaymentRequest();
      paymentRequest.Amount = amount;
      if (!string.IsNullOrEmpty(invoiceNumber))
      {
        paymentRequest.OrderInvoiceNumber = invoiceNumber;
      }

      if (!string.IsNullOrEmpty(invoiceDescription))
      {
        paymentRequest.OrderDescription = invoiceDescription;
      }

      // LastResponse is cleared first so that the value returned belongs to this submit and not to
      // an earlier call.
      cimLibInternal.ClearLastResponse();
      paymentRequest.Submit();

      return cimLibInternal.LastResponse;
    }

    /// <summary>
    /// The request is tied to this profile's wrapper, so its customer and payment profile Ids come
    /// from this object and its parent.
    /// </summary>
    public PaymentRequest CreatePaymentRequest()
    {
      return new PaymentRequest(cimLib, Wrapper<PaymentProfile>());
    }

    /// <summary>
    /// Adds the payment profile Ids to an outgoing request. A stand-alone request needs a parent
    /// with a gateway Id. A request nested in a CustomerProfile request may only be Create for a
    /// customer not yet on the gateway. Unknown verbs add nothing.
    /// </summary>
    internal override void SetObjectRequestProperties(ICimRequest request)
    {
      CimServiceRequestVerb verb = RequestTypeMapper.GetServiceVerb(request.RequestType);
      if (verb != CimServiceRequestVerb.Unknown)
      {
        // A non-null ParentRequest means this profile is being sent inside an enclosing
        // CustomerProfile request.
        bool containedByCustomerProfileRequest = (null != request.ParentRequest);
        if (null == parent)
        {
          throw new CimLibInvalidOperationException("Cannot submit a PaymentProfile request without a parent CustomerProfile.");
        }

        CustomerProfileInternal customerProfile = parent as CustomerProfileInternal;
        if (null == customerProfile)
        {
          throw new CimLibInvalidOperationException("Cannot submit a PaymentProfile request without a parent CustomerProfile.");
        }

        if (string.IsNullOrEmpty(customerProfile.Id) && (!containedByCustomerProfileRequest))
        {
          throw new CimLibInvalidOperationException("Cannot process a stand-alone PaymentProfile when the parent CustomerProfile does not have a valid gateway customerProfileId.");
        }

        // If this PaymentProfile request is contained in a CustomerProfile request,
        // then the only action that can be taken when there is no CustomerProfile value assigned
        // is the Create action.

        if (containedByCustomerProfileRequest)
        {
          // The only legal nested case is Create with an empty customer Id; every other nested
          // combination is rejected below.
          if ((CimServiceRequestVerb.Create != verb) || !string.IsNullOrEmpty(customerProfile.Id))
          {
            if (CimServiceRequestVerb.Create == verb)
            {
              throw new CimLibInvalidOperationException("Cannot create a PaymentProfile request within a CreateCustomerProfile request when the parent CustomerProfile already exists on the gateway.");
            }
            else
            {
              throw new CimLibInvalidOperationException("The Authroize.Net CIM service does not support including PaymentProfile requests as part of an enclosing CustomerProfile request for any other action than Create.");
            }
          }
        }

        // When the parent is being created in the same request it has no Id yet, so no Ids are
        // added here.
        if (!string.IsNullOrEmpty(customerProfile.Id))
        {
          request.SetProperty(PropertyId.PaymentProfile_CustomerProfileId, customerProfile.Id);
          // Create has no payment profile Id yet, because the gateway assigns it.
          if (CimServiceRequestVerb.Create != verb)
          {
            request.SetProperty(PropertyId.PaymentProfile_CustomerPaymentProfileId, Id);
          }
        }

        SetRequestProperties(request);
      }
    }

    internal override void RemoveFromContainedDictionaries()
    {
      base.RemoveFromContainedDictionaries();
    }

    internal string DebuggerDisplay()
    {
      string info = string.Empty;

      try
      {
        StringBuilder sb = new StringBuilder();

        foreach (KeyValuePair<PropertyId,string> kvp in debuggerProperties)
        {
          // The string default makes a missing value come back as null, so unset properties are
          // skipped.
          object obj = GetValue(kvp.Key, (string) null);
          if (null != obj)
          {
            string value = obj.ToString();
            if (!string.IsNullOrEmpty(value))
            {
              sb.AppendFormat("{0}{1}", kvp.Value, obj);
            }
          }
        }

        info = sb.ToString();
      }
      catch (Exception)
      {
        // Debugger display must never throw, so any failure falls back to the type name.
        info = "PaymentProfile";
      }

      return info;
    }
  }
}
