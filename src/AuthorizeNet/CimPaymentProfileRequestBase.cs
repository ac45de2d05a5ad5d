/*
 * Provides the shared base for payment-profile requests. Initialize attaches a schema built by
 * CreateSchema and a fresh value set over it, and the emit methods turn those values into XML.
 * EmitRequestNodes writes only merchant authentication. EmitRequestObjectContentNodes builds the
 * profile body in a fixed order: customer type, billTo, payment, driversLicense and tax id. Each
 * group is built in a detached element and attached only if at least one child was appended, so
 * empty groups never reach the output. The create request below calls the base EmitRequestNodes
 * and then wraps these content nodes in its own container, so Initialize must run before any emit
 * method reads Values.
 */
using System;
using System.Xml;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// The base request for any requests which create, update, or validate
    /// a customer payment profile.
    /// </summary>
    internal abstract class CimPaymentProfileRequestBase : CimRequestBase
    {
        /// <summary>
        /// Constructs the request for creating a payment profile.
        /// </summary>
        /// <param name="service">The primary service that knows about the gateway.</param>
        /// <param name="parent">The parent request (Profile, CustomerProfile).</param>
        /// <param name="requestingObject">The object that has supplied the parameters for the request.</param>
        /// <param name="requestType">The type of request.</param>
        internal CimPaymentProfileRequestBase(
            ICimService service, 
            ICimRequest parent, 
            CimLibObjectBase requestingObject, 
            CimServiceRequestType requestType) 
            : base(service, parent, requestingObject, requestType)
        {
        }

        /// <summary>
        /// Initializes the payment profile request.
        /// </summary>
        public override void Initialize()
        {
            // The base class initializes first. The schema is built only when none was assigned,
            // so a Schema that is already set is kept as it is.
            base.Initialize();

            if (null == Schema)
            {
                Schema = CreateSchema();
            }

            // Values is replaced on every call, so any values set before Initialize are dropped.
            // The new set is keyed by the same schema that CreateSchema fills.
            Values = new PropertyValues(Schema);

        }

        /// <summary>
        /// Emits nodes common to all profiles.
        /// </summary>
        /// <param name="nodeParent">The parent node for the <see cref="PaymentProfile"/></param>
        internal override void EmitRequestNodes(XmlNode nodeParent)
        {
            // This request requires merchant authentication.
            EmitMerchantAuthentication(nodeParent);
        }

        /// <summary>
        /// Emits nodes which comprise the <see cref="PaymentProfile"/>.
        /// </summary>
        /// <param name="nodeParent">The parent node for the <see cref="PaymentProfile"/></param>
        internal override void EmitRequestObjectContentNodes(
            XmlNode nodeParent,
            ref bool elementAppended)
        {
            // The payment profile object customerType attribute
            AppendValueElement(nodeParent, PropertyId.PaymentProfile_CustomerType, ref elementAppended);

            //
            // The profile object billTo
            //
            XmlNode nodeBilling = XmlDocument.CreateElement("billTo");
            // billTo has its own flag, separate from the caller's, recording whether any address
            // field was written. When all ten fields are empty, billTo is left out entirely.
            bool elementAppendedBilling = false;

            // first name
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_FirstName, ref elementAppendedBilling);

            // last name
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_LastName, ref elementAppendedBilling);

            // Company
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_Company, ref elementAppendedBilling);

            // Address
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_Address, ref elementAppendedBilling);

            // City
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_City, ref elementAppendedBilling);

            // State
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_State, ref elementAppendedBilling);

            // Postal Code
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_Zip, ref elementAppendedBilling);

            // Country
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_Country, ref elementAppendedBilling);

            // Phone number
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_PhoneNumber, ref elementAppendedBilling);

            // fax number
            AppendValueElement(nodeBilling, PropertyId.PaymentProfile_FaxNumber, ref elementAppendedBilling);

            // Only a non-empty billTo is attached, and attaching it is also what tells the caller
            // that the profile has content.
            if (elementAppendedBilling)
            {
                nodeParent.AppendChild(nodeBilling);
                elementAppended = true;
            }

            //
            //  Payment
            //
            XmlNode nodePayment = XmlDocument.CreateElement("payment");

            // Card and bank account are alternatives. One shared flag first collects the card
            // fields, and the bank account is tried only when no card field was written.
            XmlNode nodeCreditCard = XmlDocument.CreateElement("creditCard");
            bool elementAppendedPayment = false;
            AppendValueElement(nodeCreditCard, PropertyId.PaymentProfile_CreditCardNumber, ref elementAppendedPayment);

            // When updating with a card number, an expiration must be present.
            if (elementAppendedPayment && CimServiceRequestType.UpdateCustomerPaymentProfile == requestType)
            {
                // On an update that carries a card number, the expiration is forced to a non-empty
                // value: an existing empty value is overwritten with "XXXX" and a missing one is
                // added. This writes into Values itself, so the change stays for any later emit of
                // this request. For example, an update with a number but no expiration ends up
                // with both elements under creditCard.
                if (Values.HasValue(PropertyId.PaymentProfile_CreditCardExpiration))
                {
                    PropertyValue cardExpiration = Values[PropertyId.PaymentProfile_CreditCardExpiration];
                    if (String.IsNullOrEmpty(cardExpiration.Value))
                    {
                        cardExpiration.Value = "XXXX";
                    }
                }
                else
                {
                    Values.Add(PropertyId.PaymentProfile_CreditCardExpiration, "XXXX");
                }

            }

            // This append runs for every request type. An expiration alone also sets the flag, so
            // a profile with an expiration but no card number still emits creditCard and never
            // tries the bank account.
            AppendValueElement(nodeCreditCard, PropertyId.PaymentProfile_CreditCardExpiration, ref elementAppendedPayment);
            if (elementAppendedPayment)
            {
                nodePayment.AppendChild(nodeCreditCard);
                elementAppended = true;
            }
            else
            {
                // Reached only when neither card number nor expiration was written. The same flag
                // now tracks the six bank fields, and the order of these calls is the order of the
                // output.
                XmlNode nodeBankAccount = XmlDocument.CreateElement("bankAccount");
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_BankAccountType, ref elementAppendedPayment);
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_BankRoutingNumber, ref elementAppendedPayment);
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_BankAccountNumber, ref elementAppendedPayment);
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_BankNameOnAccount, ref elementAppendedPayment);
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_ECheckType, ref elementAppendedPayment);
                AppendValueElement(nodeBankAccount, PropertyId.PaymentProfile_BankName, ref elementAppendedPayment);
                if (elementAppendedPayment)
                {
                    nodePayment.AppendChild(nodeBankAccount);
                    elementAppended = true;
                }
            }

            // payment is attached only when one of the branches wrote something. With neither card
            // nor bank data, no payment element appears.
            if (elementAppendedPayment)
            {
                nodeParent.AppendChild(nodePayment);
            }

            //
            // Driver's License
            //
            XmlNode nodeDriversLicense = XmlDocument.CreateElement("driversLicense");
            // The three license fields are grouped like billTo: the element is attached only when
            // at least one of them is present.
            bool elementAppendedDriversLicense = false;
            AppendValueElement(nodeDriversLicense, PropertyId.PaymentProfile_CustomerDriversLicenseNumber, ref elementAppendedDriversLicense);
            AppendValueElement(nodeDriversLicense, PropertyId.PaymentProfile_CustomerDriversLicenseState, ref elementAppendedDriversLicense);
            AppendValueElement(nodeDriversLicense, PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, ref elementAppendedDriversLicense);
            if (elementAppendedDriversLicense)
            {
                nodeParent.AppendChild(nodeDriversLicense);
                elementAppended = true;
            }

            // Tax ID
            AppendValueElement(nodeParent, PropertyId.PaymentProfile_CustomerTaxId, ref elementAppended);
        }

        /// <summary>
        /// Creates the schema for the PaymentProfile.
        /// </summary>
        /// <returns>Returns the PropertyDescriptors that represent the schema for a PaymentProfile.</returns>
        internal static PropertyDescriptors CreateSchema()
        {
            // Lists every property this request family may carry, including the merchant
            // credentials and reference id that the shared emit code reads. Descriptors without a
            // data type use the constructor's default. The expiration is YearMonth, the date of
            // birth is YearMonthDay, and the customer, account and eCheck type fields are
            // EnumValue.
            PropertyDescriptors schema = new PropertyDescriptors();

            schema.Add(PropertyId.General_ReferenceId, new PropertyDescriptor(PropertyId.General_ReferenceId));
            schema.Add(PropertyId.Authentication_MerchantId, new PropertyDescriptor(PropertyId.Authentication_MerchantId));
            schema.Add(PropertyId.Authentication_TransactionKey, new PropertyDescriptor(PropertyId.Authentication_TransactionKey));
            schema.Add(PropertyId.PaymentProfile_CustomerProfileId, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerProfileId));
            schema.Add(PropertyId.PaymentProfile_CustomerPaymentProfileId, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerPaymentProfileId));
            schema.Add(PropertyId.PaymentProfile_CustomerType, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerType, PropertyDataType.EnumValue));
            schema.Add(PropertyId.PaymentProfile_CreditCardNumber, new PropertyDescriptor(PropertyId.PaymentProfile_CreditCardNumber));
            schema.Add(PropertyId.PaymentProfile_CreditCardExpiration, new PropertyDescriptor(PropertyId.PaymentProfile_CreditCardExpiration, PropertyDataType.YearMonth));
            schema.Add(PropertyId.PaymentProfile_BankAccountType, new PropertyDescriptor(PropertyId.PaymentProfile_BankAccountType, PropertyDataType.EnumValue));
            schema.Add(PropertyId.PaymentProfile_BankNameOnAccount, new PropertyDescriptor(PropertyId.PaymentProfile_BankNameOnAccount));
            schema.Add(PropertyId.PaymentProfile_ECheckType, new PropertyDescriptor(PropertyId.PaymentProfile_ECheckType, PropertyDataType.EnumValue));
            schema.Add(PropertyId.PaymentProfile_BankName, new PropertyDescriptor(PropertyId.PaymentProfile_BankName));
            schema.Add(PropertyId.PaymentProfile_BankRoutingNumber, new PropertyDescriptor(PropertyId.PaymentProfile_BankRoutingNumber));
            schema.Add(PropertyId.PaymentProfile_BankAccountNumber, new PropertyDescriptor(PropertyId.PaymentProfile_BankAccountNumber));
            // ValidationMode and the ValidatePaymentProfile entries are declared here but are
            // never written by EmitRequestObjectContentNodes. They stay available to code that
            // reads them, such as the validation-mode check in the create request.
            schema.Add(PropertyId.PaymentProfile_ValidationMode, new PropertyDescriptor(PropertyId.PaymentProfile_ValidationMode));
            schema.Add(PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerDriversLicenseDateOfBirth, PropertyDataType.YearMonthDay));
            schema.Add(PropertyId.PaymentProfile_CustomerDriversLicenseNumber, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerDriversLicenseNumber));
            schema.Add(PropertyId.PaymentProfile_CustomerDriversLicenseState, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerDriversLicenseState));
            schema.Add(PropertyId.PaymentProfile_CustomerTaxId, new PropertyDescriptor(PropertyId.PaymentProfile_CustomerTaxId));
            schema.Add(PropertyId.PaymentProfile_FirstName, new PropertyDescriptor(PropertyId.PaymentProfile_FirstName));
            schema.Add(PropertyId.PaymentProfile_LastName, new PropertyDescriptor(PropertyId.PaymentProfile_LastName));
            schema.Add(PropertyId.PaymentProfile_Company, new PropertyDescriptor(PropertyId.PaymentProfile_Company));
            schema.Add(PropertyId.PaymentProfile_Address, new PropertyDescriptor(PropertyId.PaymentProfile_Address));
            schema.Add(PropertyId.PaymentProfile_City, new PropertyDescriptor(PropertyId.PaymentProfile_City));
            schema.Add(PropertyId.PaymentProfile_State, new PropertyDescriptor(PropertyId.PaymentProfile_State));
            schema.Add(PropertyId.PaymentProfile_Zip, new PropertyDescriptor(PropertyId.PaymentProfile_Zip));
            schema.Add(PropertyId.PaymentProfile_Country, new PropertyDescriptor(PropertyId.PaymentProfile_Country));
            schema.Add(PropertyId.PaymentProfile_FaxNumber, new PropertyDescriptor(PropertyId.PaymentProfile_FaxNumber));
            schema.Add(PropertyId.PaymentProfile_PhoneNumber, new PropertyDescriptor(PropertyId.PaymentProfile_PhoneNumber));
            schema.Add(PropertyId.ValidatePaymentProfile_customerProfileId, new PropertyDescriptor(PropertyId.ValidatePaymentProfile_customerProfileId));
            schema.Add(PropertyId.ValidatePaymentProfile_customerPaymentProfileId, new PropertyDescriptor(PropertyId.ValidatePaymentProfile_customerPaymentProfileId));
            schema.Add(PropertyId.ValidatePaymentProfile_customerAddressId, new PropertyDescriptor(PropertyId.ValidatePaymentProfile_customerAddressId));
            schema.Add(PropertyId.ValidatePaymentProfile_validationMode, new PropertyDescriptor(PropertyId.ValidatePaymentProfile_validationMode));

            return schema;
        }
    }
}
