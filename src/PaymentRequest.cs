using System.Collections.Generic;

using BraneLia.CimLib.AuthorizeNet;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib {
    /// <summary>
    /// A payment (transaction) request against a stored payment profile.
    /// </summary>
    public class PaymentRequest
        : CimLibObjectBase
    {
        #region Private Constructors

        private PaymentRequestInternal typedWrapped;

        private PaymentRequest()
        {
            throw new CimLibInvalidOperationException("Illeagal call of default constructor for PaymentRequest");
        }

        #endregion Private Constructors

        #region Internal Constructors

        internal PaymentRequest(CimLib cimLib, PaymentProfile parent)
            : base(cimLib, parent, CimLibObjectType.PaymentRequest)
        {
            // The request uses the parent profile's wrapper as its source of customer and payment
            // ids.
            typedWrapped = new PaymentRequestInternal(this, cimLib.Wrapped, parent.Wrapped);
            this.Internal = typedWrapped;
        }

        /// <summary>
        /// No parent is recorded here; the ids come from the customer profile and the given payment
        /// profile id.
        /// </summary>
        internal PaymentRequest(CimLib cimLib, CustomerProfile customerProfile, string paymentProfileId)
            : base(cimLib, null, CimLibObjectType.PaymentRequest)
        {
            typedWrapped = new PaymentRequestInternal(this, cimLib.Wrapped, customerProfile.Wrapped, paymentProfileId);
            this.Internal = typedWrapped;
        }

        /// <summary>
        /// Lets a request be made from raw ids alone, without loading either profile object first.
        /// </summary>
        internal PaymentRequest(CimLib cimLib, string customerProfileId, string paymentProfileId)
            : base(cimLib, null, CimLibObjectType.PaymentRequest)
        {
            typedWrapped = new PaymentRequestInternal(this, cimLib.Wrapped, customerProfileId, paymentProfileId);
            this.Internal = typedWrapped;
        }

        #endregion Internal Constructors

        #region Public Properties

        /// <summary>Local id for this payment request.</summary>
        public string Id {
            get {
                return typedWrapped.Id;
            }
            set {
                typedWrapped.Id = value;
            }
        }

        /// <summary>A user defined reference id for this payment request.</summary>
        public string ReferenceId {
            get {
                return typedWrapped.ReferenceId;
            }
            set {
                typedWrapped.ReferenceId = value;
            }
        }

        /// <summary>The current load state for this payment request.</summary>
        public CimObjectLoadState LoadState {
            get {
                return typedWrapped.LoadState;
            }
        }

        /// <summary>The response from the gateway after the request was submitted.</summary>
        public GatewayResponse Response {
            // This holds the result of the last Submit; before any submit it depends on the
            // wrapper's initial state.
            get {
                return typedWrapped.Response;
            }
        }

        /// <summary>The customer profile id this request is made for.</summary>
        public string CustomerProfileId {
            get {
                return typedWrapped.CustomerProfileId;
            }
        }

        /// <summary>The payment profile id this request is made for.</summary>
        public string PaymentProfileId {
            get {
                return typedWrapped.PaymentProfileId;
            }
        }

        /// <summary>The amount of the payment.</summary>
        public decimal Amount {
            get {
                return typedWrapped.Amount;
            }
            set {
                typedWrapped.Amount = value;
            }
        }

        /// <summary>The type of transaction to perform.</summary>
        public TransactionType TransactionType {
            get {
                return typedWrapped.TransactionType;
            }
            set {
                typedWrapped.TransactionType = value;
            }
        }

        /// <summary>Whether this payment is part of a recurring billing.</summary>
        public bool IsRecurringBilling {
            get {
                return typedWrapped.IsRecurringBilling;
            }
            set {
                typedWrapped.IsRecurringBilling = value;
            }
        }

        /// <summary>The card code (CVV) for credit card payments.</summary>
        public string CreditCardCode {
            get {
                return typedWrapped.CreditCardCode;
            }
            set {
                typedWrapped.CreditCardCode = value;
            }
        }

        /// <summary>The shipping address for this payment.</summary>
        public CustomerAddress ShipTo {
            // Only one of ShipTo or ShipToId is normally relevant; how both are resolved together
            // is up to the wrapper.
            get {
                return typedWrapped.ShipTo;
            }
            set {
                typedWrapped.ShipTo = value;
            }
        }

        /// <summary>The id of the shipping address for this payment.</summary>
        public string ShipToId {
            get {
                return typedWrapped.ShipToId;
            }
            set {
                typedWrapped.ShipToId = value;
            }
        }

        /// <summary>The invoice number of the order.</summary>
        public string OrderInvoiceNumber {
            get {
                return typedWrapped.OrderInvoiceNumber;
            }
            set {
                typedWrapped.OrderInvoiceNumber = value;
            }
        }

        /// <summary>The description of the order.</summary>
        public string OrderDescription {
            get {
                return typedWrapped.OrderDescription;
            }
            set {
                typedWrapped.OrderDescription = value;
            }
        }

        /// <summary>The line items of the order.</summary>
        public OrderLineItems OrderLineItems {
            // There is no setter; line items are changed through the returned collection.
            get {
                return typedWrapped.OrderLineItems;
            }
        }

        /// <summary>The purchase order number.</summary>
        public string PurchaseOrderNumber {
            get {
                return typedWrapped.PurchaseOrderNumber;
            }
            set {
                typedWrapped.PurchaseOrderNumber = value;
            }
        }

        /// <summary>Whether this payment is tax exempt.</summary>
        public bool IsTaxExempt {
            get {
                return typedWrapped.IsTaxExempt;
            }
            set {
                typedWrapped.IsTaxExempt = value;
            }
        }

        /// <summary>The tax amount.</summary>
        public ExtendedAmount Tax {
            // There are no setters on Tax, Freight or Duty; set values on the returned objects
            // instead.
            get {
                return typedWrapped.Tax;
            }
        }

        /// <summary>The freight amount.</summary>
        public ExtendedAmount Freight {
            get {
                return typedWrapped.Freight;
            }
        }

        /// <summary>The duty amount.</summary>
        public ExtendedAmount Duty {
            get {
                return typedWrapped.Duty;
            }
        }

        /// <summary>The approval code of a prior authorization.</summary>
        public string ApprovalCode {
            get {
                return typedWrapped.ApprovalCode;
            }
            // Used to capture an earlier authorization; it has effect only with transaction types
            // that need it.
            set {
                typedWrapped.ApprovalCode = value;
            }
        }

        /// <summary>The window used by the gateway to check for duplicate transactions.</summary>
        public int DuplicateCheckTimeout {
            // Sent as part of the transaction so the gateway can limit repeat submissions within
            // this window.
            get {
                return Wrapped.DuplicateCheckTimeout;
            }
            set {
                Wrapped.DuplicateCheckTimeout = value;
            }
        }

        /// <summary>Custom fields sent along with the transaction.</summary>
        public Dictionary<string, string> CustomFields {
            // The live dictionary is returned, so changes made by callers are sent on the next
            // Submit.
            get {
                return Wrapped.CustomFields;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Submits this payment request to the gateway.
        /// </summary>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public virtual GatewayResponse Submit()
        {
            // Declared virtual so callers can override it, for example to intercept the gateway
            // call.
            return typedWrapped.Submit();
        }

        /// <summary>
        /// Calculates the total amount of this payment request.
        /// </summary>
        /// <param name="includeOrderLineItems">Include the order line items.</param>
        /// <param name="includeTax">Include the tax amount.</param>
        /// <param name="includeFreight">Include the freight amount.</param>
        /// <param name="includeDuty">Include the duty amount.</param>
        /// <returns>The total amount.</returns>
        public decimal CalculateTotalAmount(bool includeOrderLineItems, bool includeTax, bool includeFreight, bool includeDuty)
        {
            // Example: line items of 10.00 plus tax of 0.80, with freight and duty switched off,
            // gives 10.80.
            return typedWrapped.CalculateTotalAmount(includeOrderLineItems, includeTax, includeFreight, includeDuty);
        }

        #endregion Public Methods

        #region Internal Properties

        internal PaymentRequestInternal Wrapped {
            get {
                return typedWrapped;
            }
        }

        #endregion Internal Properties
    }
}
