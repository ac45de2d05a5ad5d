/*
 * Holds the length and format limits for customer profile, payment profile, shipping address and
 * payment request data, as four static constraint sets keyed by PropertyId. Each set is built from
 * PropertyIdConstraintPair entries, each naming a property, a constraint type and its arguments,
 * and handing its kvp member to the PropertyConstraints constructor. The sets are created once,
 * when the class is first used, and nothing here checks a value itself.
 */
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// Internal, so these limits are visible only inside this assembly; changing a number here
    /// changes the limit for whatever code reads that set.
    /// </summary>
    internal static class CimPropertyConstraints
    {

        /// <summary>
        /// Limits for the top-level customer record: merchant customer id up to 20 characters,
        /// description and email up to 255 each, with no format pattern given for the email.
        /// </summary>
        public static readonly PropertyConstraints CustomerProfileConstraints = 
            new PropertyConstraints(
                new PropertyIdConstraintPair(PropertyId.CustomerProfile_MerchantCustomerId, PropertyConstraintType.StringLengthMax, 20).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerProfile_Description, PropertyConstraintType.StringLengthMax, 255).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerProfile_Email, PropertyConstraintType.StringLengthMax, 255).kvp);
        
        /// <summary>
        /// Each StringPattern entry takes a regular expression plus a readable description. Each
        /// expression has two alternatives: a run of plain digits (13 to 16 for a card, exactly 9
        /// for a routing number, 5 to 17 for an account number) or XXXX followed by four digits. So
        /// a 16-digit number and XXXX1111 both fit the card pattern, while a 12-digit number fits
        /// neither. StringLengthMinMax gives the licence number bounds of 5 and 20; every other
        /// entry sets only a maximum.
        /// </summary>
        public static readonly PropertyConstraints PaymentProfileConstraints = 
            new PropertyConstraints(
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_CreditCardNumber, PropertyConstraintType.StringPattern, @"\d{13,16}|XXXX\d{4}", @"13-16 decimal digits").kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_BankNameOnAccount, PropertyConstraintType.StringLengthMax, 22).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_BankName, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_BankRoutingNumber, PropertyConstraintType.StringPattern, @"\d{9}|XXXX\d{4}", @"9 decimal digits").kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_BankAccountNumber, PropertyConstraintType.StringPattern, @"\d{5,17}|XXXX\d{4}", @"5-17 decimal digits").kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_CustomerDriversLicenseNumber, PropertyConstraintType.StringLengthMinMax, 5, 20).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_CustomerDriversLicenseState, PropertyConstraintType.StringLengthMax, 2).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_CustomerTaxId, PropertyConstraintType.StringLengthMax, 25).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_FirstName, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_LastName, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_Company, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_Address, PropertyConstraintType.StringLengthMax, 60).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_City, PropertyConstraintType.StringLengthMax, 40).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_State, PropertyConstraintType.StringLengthMax, 2).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_Zip, PropertyConstraintType.StringLengthMax, 20).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_Country, PropertyConstraintType.StringLengthMax, 60).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_FaxNumber, PropertyConstraintType.StringLengthMax, 25).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentProfile_PhoneNumber, PropertyConstraintType.StringLengthMax, 25).kvp);
        
        /// <summary>
        /// Every entry here has the same maximum as the matching address field in
        /// PaymentProfileConstraints, for example 60 for address and country, 40 for city and 2 for
        /// state. A limit changed in one set is not changed in the other.
        /// </summary>
        public static readonly PropertyConstraints CustomerAddressConstraints = 
            new PropertyConstraints(
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_FirstName, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_LastName, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_Company, PropertyConstraintType.StringLengthMax, 50).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_Address, PropertyConstraintType.StringLengthMax, 60).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_City, PropertyConstraintType.StringLengthMax, 40).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_State, PropertyConstraintType.StringLengthMax, 2).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_Zip, PropertyConstraintType.StringLengthMax, 20).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_Country, PropertyConstraintType.StringLengthMax, 60).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_FaxNumber, PropertyConstraintType.StringLengthMax, 25).kvp,
                new PropertyIdConstraintPair(PropertyId.CustomerAddress_PhoneNumber, PropertyConstraintType.StringLengthMax, 25).kvp);
        
        /// <summary>
        /// Also covers ExtendedAmount and OrderLineItem properties: names and line item ids up to
        /// 31 characters, descriptions up to 255, invoice number 20, purchase order number 25 and
        /// approval code 6. The card code is the only entry with a lower bound, between 3 and 4
        /// characters.
        /// </summary>
        public static readonly PropertyConstraints PaymentRequestConstraints = 
            new PropertyConstraints(
                new PropertyIdConstraintPair(PropertyId.ExtendedAmount_Description, PropertyConstraintType.StringLengthMax, 255).kvp,
                new PropertyIdConstraintPair(PropertyId.ExtendedAmount_Name, PropertyConstraintType.StringLengthMax, 31).kvp,
                new PropertyIdConstraintPair(PropertyId.OrderLineItem_ID, PropertyConstraintType.StringLengthMax, 31).kvp,
                new PropertyIdConstraintPair(PropertyId.OrderLineItem_Name, PropertyConstraintType.StringLengthMax, 31).kvp,
                new PropertyIdConstraintPair(PropertyId.OrderLineItem_Description, PropertyConstraintType.StringLengthMax, 255).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentRequest_InvoiceNumber, PropertyConstraintType.StringLengthMax, 20).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentRequest_Description, PropertyConstraintType.StringLengthMax, 255).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentRequest_PurchaseOrderNumber, PropertyConstraintType.StringLengthMax, 25).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentRequest_CreditCardCode, PropertyConstraintType.StringLengthMinMax, 3, 4).kvp,
                new PropertyIdConstraintPair(PropertyId.PaymentRequest_ApprovalCode, PropertyConstraintType.StringLengthMax, 6).kvp);
        
    }
}
