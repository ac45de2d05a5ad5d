using System.Collections.Generic;

using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
  /// <summary>
  /// Internal class for submitting payment requests
  /// </summary>
  internal class PaymentRequestInternal : CimObjectBase<PaymentRequest>
  {
    private PaymentProfile paymentProfile;
    private CustomerAddress shipToAddress;
    private ExtendedAmount duty;
    private ExtendedAmount tax;
    private ExtendedAmount freight;
    private OrderLineItems orderLineItems;
    /// <summary>
    /// Defaults to AuthorizeAndCapture when no type is set.
    /// </summary>
    private TransactionType transactionType = TransactionType.AuthorizeAndCapture;
    private GatewayResponse response;
    /// <summary>
    /// -1 means no duplicate window is sent. Zero and any larger value are passed to the gateway.
    /// </summary>
    private int duplicateCheckTimeout = -1;
    private Dictionary<string, string> customFields = new Dictionary<string, string>();

    /// <summary>
    /// Default Constructor - not to be used
    /// </summary>
    private PaymentRequestInternal()
    {
      // Blocks construction without a wrapper and a library, which the children and Ids need.
      throw new CimLibInvalidOperationException("Illeagal call of default constructor for PaymentRequestInternal");
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentRequest object reference</param>
    /// <param name="cimLib">CimLib object reference</param>
    /// <param name="parent">Parent PaymentProfile object reference</param>
    internal PaymentRequestInternal(PaymentRequest wrapper, CimLibInternal cimLib, PaymentProfileInternal parent)
      : base(wrapper, CimLibObjectType.PaymentRequest, cimLib, parent, CimObjectType.TransactionRequest, CimServiceRequestVerb.Create)
    {
      // Children are created first so that the ShipTo, tax, freight, duty and line item properties
      // are never null.
      CreateChildren(cimLib.Wrapper<CimLib>());

      if (null != parent)
      {
        // The customer Id is taken from the grandparent CustomerProfile only when none is set yet.
        // It may still be empty if that profile is unsaved.
        if (string.IsNullOrEmpty(this.CustomerProfileId))
        {
          CustomerProfileInternal customerProfile = parent.Parent as CustomerProfileInternal;
          if (null != customerProfile)
          {
            CustomerProfileId = customerProfile.Id;
          }
        }

        PaymentProfileId = parent.Id;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentRequest object reference</param>
    /// <param name="cimLib">CimLib object reference</param>
    /// <param name="customerProfile">CustomerProfile object reference</param>
    /// <param name="paymentProfileId">ID of an established gateway payment profile</param>
    internal PaymentRequestInternal(PaymentRequest wrapper, CimLibInternal cimLib, CustomerProfileInternal customerProfile, string paymentProfileId)
      : this(wrapper, cimLib, null)
    {
      // Runs after the chained constructor, whose null parent skips the Id setup, so both Ids come
      // only from these arguments.
      CustomerProfileId = customerProfile.Id;
      PaymentProfileId = paymentProfileId;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="wrapper">PaymentRequest object reference</param>
    /// <param name="cimLib">CimLib object reference</param>
    /// <param name="customerProfileId">CustomerProfileId of an established gateway customer profile</param>
    /// <param name="paymentProfileId">ID of an established gateway payment profile</param>
    internal PaymentRequestInternal(PaymentRequest wrapper, CimLibInternal cimLib, string customerProfileId, string paymentProfileId)
      : this(wrapper, cimLib, null)
    {
      CustomerProfileId = customerProfileId;
      PaymentProfileId = paymentProfileId;
    }

    /// <summary>
    /// Gets the gateway response for this payment request
    /// </summary>
    public GatewayResponse Response
    {
      get
      {
        return response;
      }
    }

    /// <summary>
    /// Gets or sets the gateway customer profile ID for this PaymentRequest - if it is to be processed independently of an enclosing PaymentProfile.
    /// </summary>
    public string CustomerProfileId
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_CustomerProfileId, string.Empty);
      }

      internal set
      {
        SetValue(PropertyId.PaymentRequest_CustomerProfileId, value);
      }
    }

    /// <summary>
    /// Gets or sets the gateway payment profile ID for this PaymentRequest - if it is to be processed independently of an enclosing PaymentProfile.
    /// </summary>
    public string PaymentProfileId
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_CustomerPaymentProfileId, string.Empty);
      }

      internal set
      {
        SetValue(PropertyId.PaymentRequest_CustomerPaymentProfileId, value);
      }
    }

    /// <summary>
    /// Gets or sets the total amount for this PaymentRequest - required for all requests other than Verify
    /// </summary>
    public decimal Amount
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_Amount, 0.0M);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_Amount, value);
      }
    }

    /// <summary>
    /// Gets or sets the TransactionType for this PaymentRequest
    /// </summary>
    public TransactionType TransactionType
    {
      get
      {
        return transactionType;
      }

      set
      {
        transactionType = value;
      }
    }

    /// <summary>
    /// Gets or sets an indicator the PaymentPrfoile involved in this transaction is created for recurring billing based on a time interval
    /// </summary>
    public bool IsRecurringBilling
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_IsRecurringBilling, false);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_IsRecurringBilling, value);
      }
    }

    /// <summary>
    /// Gets or sets the partner-assigned CCV value for this credit card as a string.
    /// </summary>
    public string CreditCardCode
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_CreditCardCode, string.Empty);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_CreditCardCode, value);
      }
    }

    /// <summary>
    /// Access property to a Address object that defines the ship to address object for this PaymentRequest.
    /// </summary>
    public CustomerAddress ShipTo
    {
      get
      {
        return shipToAddress;
      }

      set
      {
        shipToAddress = value;
      }
    }

    /// <summary>
    /// Gets or sets the shipping address ID which identifies the ship-to address for this PaymentRequest
    /// </summary>
    public string ShipToId
    {
      get
      {
        // Throws if ShipTo was set to null.
        return shipToAddress.Id;
      }

      set
      {
        // Replaces any existing ship-to address, so the details set earlier are dropped and only
        // the Id is kept.
        shipToAddress = new CustomerAddress(cimLibInternal.Wrapper<CimLib>(), null);
        shipToAddress.Id = value;
      }
    }

    /// <summary>
    /// Gets or sets the Invoice Number.
    /// </summary>
    public string OrderInvoiceNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_InvoiceNumber, string.Empty);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_InvoiceNumber, value);
      }
    }

    /// <summary>
    /// Gets or sets the order Description
    /// </summary>
    public string OrderDescription
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_Description, string.Empty);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_Description, value);
      }
    }

    /// <summary>
    /// Gets the collection of line item detail objects that support the requested amount
    /// </summary>
    public OrderLineItems OrderLineItems
    {
      get
      {
        return orderLineItems;
      }
    }

    /// <summary>
    /// Gets or sets the customer purchase order number as a string
    /// </summary>
    public string PurchaseOrderNumber
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_PurchaseOrderNumber, string.Empty);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_PurchaseOrderNumber, value);
      }
    }

    /// <summary>
    /// Gets or sets the flag indicating whether this customer/payment profile is exempt from Tax
    /// </summary>
    public bool IsTaxExempt
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_IsTaxExempt, false);
      }

      set
      {
        SetValue(PropertyId.PaymentRequest_IsTaxExempt, value);
      }
    }

    /// <summary>
    /// Gets a reference to the Tax object associated with this PaymentRequest 
    /// </summary>
    public ExtendedAmount Tax
    {
      get
      {
        return tax;
      }
    }

    /// <summary>
    /// Gets a reference to the Freight object associated with this PaymentRequest 
    /// </summary>
    public ExtendedAmount Freight
    {
      get
      {
        return freight;
      }
    }

    /// <summary>
    /// Gets a reference to the Duty object associated with this PaymentRequest 
    /// </summary>
    public ExtendedAmount Duty
    {
      get
      {
        return duty;
      }
    }

    /// <summary>
    /// Gets or sets the ApprovalCode for this PaymentRequest - required for Transaction refund requests, optional otherwise
    /// </summary>
    public string ApprovalCode
    {
      get
      {
        return GetValue(PropertyId.PaymentRequest_ApprovalCode, string.Empty);
      }
      set
      {
        SetValue(PropertyId.PaymentRequest_ApprovalCode, value);
      }
    }

    /// <summary>
    /// Used to specify the interval of minutes in which transaction amount is checked against existing transactions.
    /// </summary>
    public int DuplicateCheckTimeout
    {
      get
      {
        return duplicateCheckTimeout;
      }

      set
      {
        duplicateCheckTimeout = value;
      }
    }

    /// <summary>
    /// Gets access to a set of string parameters made available to the gateway
    /// </summary>
    public Dictionary<string, string> CustomFields
    {
      get
      {
        return customFields;
      }
    }

    /// <summary>
    /// Adds up only the parts that are flagged. For example, line items of 100.00 plus tax of 8.25
    /// with freight and duty excluded gives 108.25. The result is not written to Amount.
    /// </summary>
    public decimal CalculateTotalAmount(bool includeOrderLineItems, bool includeTax, bool includeFreight, bool includeDuty)
    {
      decimal total = 0.0M;

      if (includeOrderLineItems)
      {
        total += OrderLineItems.TotalAmount;
      }

      if (includeTax)
      {
        total += Tax.Amount;
      }

      if (includeFreight)
      {
        total += Freight.Amount;
      }

      if (includeDuty)
      {
        total += Duty.Amount;
      }

      return total;
    }

    /// <summary>
    /// Resets the request so it can be reused. All properties and child objects are cleared, user
    /// data goes back to its default, and the last response is dropped.
    /// </summary>
    internal void Clear()
    {
      ClearProperties();
      // Throws if ShipTo was set to null.
      shipToAddress.Wrapped.Clear();
      tax.Wrapped.Clear();
      freight.Wrapped.Clear();
      duty.Wrapped.Clear();
      orderLineItems.Wrapped.Clear();
      userData = Defaults.UserData;
      Reset();
    }

    public void Reset()
    {
      response = null;
    }

    /// <summary>
    /// Submits the request and keeps the gateway's response in Response.
    /// </summary>
    internal new GatewayResponse Submit()
    {
      response = base.Submit();
      return response;
    }

    public override GatewayResponse RefreshFromGateway()
    {
      // Not applicable to PaymentRequest objects
      return null;
    }

    internal override void SetObjectRequestProperties(ICimRequest request)
    {
      // The transaction type is always sent, because it selects the kind of gateway transaction.
      request.SetMetaValue(MetaValueId.TransactionType, transactionType);

      // A negative timeout leaves the gateway's own duplicate window in place.
      if (duplicateCheckTimeout >= 0)
      {
        request.SetMetaValue(MetaValueId.TransactionDuplicateWindow, duplicateCheckTimeout);
      }

      if (customFields.Count > 0)
      {
        request.SetMetaValue(MetaValueId.TransactionCustomFields, customFields);
      }

      // The shipping address chosen through ShipTo or ShipToId goes by its id.
      if (shipToAddress != null && !string.IsNullOrEmpty(shipToAddress.Id))
      {
        request.SetProperty(PropertyId.PaymentRequest_ShippingAddressId, shipToAddress.Id);
      }

      // The children are written after the request's own properties, in this fixed order: line
      // items, duty, freight, tax.
      SetRequestProperties(request);
      orderLineItems.Wrapped.SetRequestProperties(request);   // Order: Required for CIM Transaction type requests - odd since it's not meta data
      duty.Wrapped.SetObjectRequestProperties(request);
      freight.Wrapped.SetObjectRequestProperties(request);
      tax.Wrapped.SetObjectRequestProperties(request);
    }

    internal override void RemoveFromContainedDictionaries()
    {
      // empty
    }

    private void CreateChildren(CimLib cimLib)
    {
      paymentProfile = new PaymentProfile(cimLib, null);
      shipToAddress = new CustomerAddress(cimLib, null);
      orderLineItems = new OrderLineItems(cimLib, Wrapper<PaymentRequest>());
      duty = new ExtendedAmount(cimLib, Wrapper<PaymentRequest>(), ExtendedAmountType.Duty);
      freight = new ExtendedAmount(cimLib, Wrapper<PaymentRequest>(), ExtendedAmountType.Freight);
      tax = new ExtendedAmount(cimLib, Wrapper<PaymentRequest>(), ExtendedAmountType.Tax);
    }
  }
}
