using System;

using BraneLia.CimLib.AuthorizeNet;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib {
    /// <summary>
    /// Represents a customer payment profile on the gateway.
    /// </summary>
    /// <seealso cref="CustomerProfiles"/>
    /// <seealso cref="CustomerProfile"/>
    public class PaymentProfile
        : CimLibObjectBase
    {
        #region Private Constructors

        /// <summary>
        /// Every public member of this class forwards to this wrapper, so it must be assigned in
        /// the constructor before any property or method can be used.
        /// </summary>
        private BraneLia.CimLib.Internal.PaymentProfileInternal typedWrapped;

        /// <summary>
        /// Kept private so a payment profile can only be built through the internal constructors,
        /// which always attach a library and a wrapper.
        /// </summary>
        private PaymentProfile()
        {
            // Throwing here means reflection or serializers that call the default constructor fail
            // at once instead of producing an object with no wrapper.
            throw new CimLibInvalidOperationException("Illeagal call of default constructor for PaymentProfile");
        }

        #endregion Private Constructors

        #region Internal Constructors

        /// <summary>
        /// Passing Unknown leaves the request verb to be worked out later rather than fixed when
        /// the object is built.
        /// </summary>
        internal PaymentProfile(CimLib cimLib, CimLibObjectBase parent)
            : this(cimLib, parent, CimServiceRequestVerb.Unknown)
        { }

        /// <summary>
        /// The parent may be null; in that case the wrapper receives a null internal parent instead
        /// of raising a null reference here.
        /// </summary>
        internal PaymentProfile(CimLib cimLib, CimLibObjectBase parent, CimServiceRequestVerb requestVerb)
            : base(cimLib, parent, CimLibObjectType.PaymentProfile)
        {
            // The wrapper is created before Internal is set, so the base class only ever sees a
            // fully built internal object.
            typedWrapped = new PaymentProfileInternal(this, cimLib.Wrapped, (parent != null ? parent.Internal : null), requestVerb);
            // The same instance is kept twice: as the base Internal and as the typed field used by
            // the properties below.
            this.Internal = typedWrapped;
        }

        #endregion Internal Constructors

        #region Public Properties

        /// <summary>
        /// Local id for this profile
        /// </summary>
        public string Id {
            get {
                return typedWrapped.Id;
            }
            set {
                typedWrapped.Id = value;
            }
        }

        /// <summary>
        /// A user defined reference id for this payment profile.
        /// </summary>
        public string ReferenceId {
            get {
                return typedWrapped.ReferenceId;
            }
            set {
                typedWrapped.ReferenceId = value;
            }
        }

        /// <summary>The current load state for this payment profile.</summary>
        public CimObjectLoadState LoadState {
            get {
                return typedWrapped.LoadState;
            }
        }

        /// <summary>The type of customer for this payment profile.</summary>
        public CustomerType CustomerType {
            get {
                return typedWrapped.CustomerType;
            }
            set {
                typedWrapped.CustomerType = value;
            }
        }

        /// <summary>For business customers, their Tax ID.</summary>
        public string CustomerTaxId {
            get {
                return typedWrapped.CustomerTaxId;
            }
            set {
                typedWrapped.CustomerTaxId = value;
            }
        }

        /// <summary>The driver's license number if provided to the merchant.</summary>
        public string CustomerDriversLicenseNumber {
            get {
                return typedWrapped.CustomerDriversLicenseNumber;
            }
            set {
                typedWrapped.CustomerDriversLicenseNumber = value;
            }
        }

        /// <summary>The state issuing the driver's license.</summary>
        public string CustomerDriversLicenseState {
            get {
                return typedWrapped.CustomerDriversLicenseState;
            }
            set {
                typedWrapped.CustomerDriversLicenseState = value;
            }
        }

        /// <summary>The driver's date of birth.</summary>
        public DateTime CustomerDriversLicenseDOB {
            // The library treats this as a date of birth even though the property name ends in DOB
            // after DriversLicense.
            get {
                return typedWrapped.CustomerDriversLicenseDOB;
            }
            set {
                typedWrapped.CustomerDriversLicenseDOB = value;
            }
        }

        /// <summary>For credit card payments, the credit card number for this payment profile.</summary>
        public string CreditCardNumber {
            // Card and bank fields sit side by side; which set applies depends on the payment type
            // the wrapper sends to the gateway.
            get {
                return typedWrapped.CreditCardNumber;
            }
            set {
                typedWrapped.CreditCardNumber = value;
            }
        }

        /// <summary>For credit card payments, the credit card expiration date for this payment profile.</summary>
        public DateTime CreditCardExpiration {
            // A DateTime is stored, but the gateway only works with month and year for card
            // expiry.
            get {
                return typedWrapped.CreditCardExpiration;
            }
            set {
                typedWrapped.CreditCardExpiration = value;
            }
        }

        /// <summary>For bank/checking account, the routing number for this payment profile.</summary>
        public string BankRoutingNumber {
            get {
                return typedWrapped.BankRoutingNumber;
            }
            set {
                typedWrapped.BankRoutingNumber = value;
            }
        }

        /// <summary>For bank/checking account, the account number for the bank, for this payment profile.</summary>
        public string BankAccountNumber {
            get {
                return typedWrapped.BankAccountNumber;
            }
            set {
                typedWrapped.BankAccountNumber = value;
            }
        }

        /// <summary>For bank/checking account, the type of bank account (checking, savings, etc.) for this payment profile.</summary>
        public BankAccountType BankAccountType {
            get {
                return typedWrapped.BankAccountType;
            }
            set {
                typedWrapped.BankAccountType = value;
            }
        }

        /// <summary>The name of the bank for this payment profile.</summary>
        public string BankName {
            get {
                return typedWrapped.BankName;
            }
            set {
                typedWrapped.BankName = value;
            }
        }

        /// <summary>The name on the bank account for this payment profile.</summary>
        public string BankNameOnAccount {
            get {
                return typedWrapped.BankNameOnAccount;
            }
            set {
                typedWrapped.BankNameOnAccount = value;
            }
        }

        /// <summary>The type of check when checking payment method is used.</summary>
        public ECheckType ECheckType {
            get {
                return typedWrapped.ECheckType;
            }
            set {
                typedWrapped.ECheckType = value;
            }
        }

        /// <summary>On save, what type of validation should be used (same as customer profile)</summary>
        public ValidationMode ValidationMode {
            // Applied when Save sends the profile, so it must be set before Save is called to take
            // effect.
            get {
                return typedWrapped.ValidationMode;
            }
            set {
                typedWrapped.ValidationMode = value;
            }
        }

        /// <summary>The first name from the billing address.</summary>
        public string FirstName {
            get {
                return typedWrapped.FirstName;
            }
            set {
                typedWrapped.FirstName = value;
            }
        }

        /// <summary>The last name from the billing address.</summary>
        public string LastName {
            get {
                return typedWrapped.LastName;
            }
            set {
                typedWrapped.LastName = value;
            }
        }

        /// <summary>The optional company from the billing address.</summary>
        public string Company {
            get {
                return typedWrapped.Company;
            }
            set {
                typedWrapped.Company = value;
            }
        }

        /// <summary>The street address of the billing address.</summary>
        public string StreetAddress {
            get {
                return typedWrapped.StreetAddress;
            }
            set {
                typedWrapped.StreetAddress = value;
            }
        }

        /// <summary>The city of the billing address.</summary>
        public string City {
            get {
                return typedWrapped.City;
            }
            set {
                typedWrapped.City = value;
            }
        }

        /// <summary>The state of the billing address.</summary>
        public string State {
            get {
                return typedWrapped.State;
            }
            set {
                typedWrapped.State = value;
            }
        }

        /// <summary>The zip code of the billing address.</summary>
        public string Zip {
            get {
                return typedWrapped.Zip;
            }
            set {
                typedWrapped.Zip = value;
            }
        }

        /// <summary>The country of the billing address.</summary>
        public string Country {
            get {
                return typedWrapped.Country;
            }
            set {
                typedWrapped.Country = value;
            }
        }

        /// <summary>The optional fax number of the billing address.</summary>
        public string FaxNumber {
            get {
                return typedWrapped.FaxNumber;
            }
            set {
                typedWrapped.FaxNumber = value;
            }
        }

        /// <summary>The phone number of the billing address.</summary>
        public string PhoneNumber {
            get {
                return typedWrapped.PhoneNumber;
            }
            set {
                typedWrapped.PhoneNumber = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Retrieves a fresh copy of this payment profile from the gateway.
        /// </summary>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse RefreshFromGateway()
        {
            // This overwrites local values with the gateway's copy, so any unsaved local changes
            // are lost.
            return typedWrapped.RefreshFromGateway();
        }

        /// <summary>
        /// Performs the requested operation of this payment profile.
        /// </summary>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse Save()
        {
            // What Save does (create, update, delete) depends on the request verb and load state
            // held by the wrapper.
            return typedWrapped.Save();
        }

        /// <summary>
        /// Validates an existing payment profile on the gateway.
        /// </summary>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse Validate()
        {
            return typedWrapped.Validate();
        }

        /// <summary>
        /// Validates an existing payment profile on the gateway.
        /// </summary>
        /// <param name="shippingAddressId">Id of the shipping address, if one exists.</param>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse Validate(string shippingAddressId)
        {
            // A null or empty shipping address id is handed to the wrapper unchanged; this method
            // does not check it.
            return typedWrapped.Validate(shippingAddressId);
        }

        /// <summary>
        /// Submits a payment using the credit card or bank account information that exists
        /// with this payment profile.
        /// </summary>
        /// <param name="amount">The amount of the payment (generally US currency).</param>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse SubmitPayment(decimal amount)
        {
            // The amount is passed on without checks here; zero or negative values are left to the
            // wrapper and the gateway.
            return typedWrapped.SubmitPayment(amount);
        }

        /// <summary>
        /// Submits a payment using the credit card or bank account information that exists
        /// with this payment profile.
        /// </summary>
        /// <param name="amount">The amount of the payment (specified currency).</param>
        /// <param name="invoiceNumber">Optional invoice number for this payment.</param>
        /// <param name="invoiceDescription">Optional description for this payment.</param>
        /// <returns>A <see cref="GatewayResponse"/> indicating success/error sending response to gateway.</returns>
        public GatewayResponse SubmitPayment(decimal amount, string invoiceNumber, string invoiceDescription)
        {
            return typedWrapped.SubmitPayment(amount, invoiceNumber, invoiceDescription);
        }

        /// <summary>
        /// Creates a new payment request based on this payment profile.
        /// </summary>
        public PaymentRequest CreatePaymentRequest()
        {
            // The request is linked to this profile, and nothing is sent until Submit is called on
            // it.
            return typedWrapped.CreatePaymentRequest();
        }

        #endregion Public Methods

        #region Internal Properties

        /// <summary>
        /// Internal code reaches the wrapper through this property; outside callers only see the
        /// forwarding properties above.
        /// </summary>
        internal BraneLia.CimLib.Internal.PaymentProfileInternal Wrapped {
            get {
                return typedWrapped;
            }
        }

        #endregion Internal Properties

        #region Debugger Display

        private string DebuggerDisplay()
        {
            return typedWrapped.DebuggerDisplay();
        }

        #endregion
    }
}
