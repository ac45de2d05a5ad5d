/*
 * Builds a charge, capture, refund or void request against stored customer profiles. Initialize
 * must run first to attach the schema and a fresh value set. EmitRequestNodes then writes merchant
 * authentication, the reference id and a transaction element whose child name comes from
 * GetTransactionTypeElement. Inside that child come the amount, extended amounts and line items
 * taken from dependent requests, then the profile ids, the optional order group and the flags.
 * After the transaction, it writes extraOptions: a CDATA query string built from meta values
 * (duplicate window, escaped custom fields and fixed delimiter settings).
 * EmitRequestObjectContentNodes is empty because the transaction has no object body of its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// This request creates a transaction against a customer's stored payment profile.
    /// </summary>
    internal class CimCreateCustomerProfileTransactionRequest : CimRequestBase
    {
        /// <summary>
        /// Constructs a request to create a transaction.
        /// </summary>
        /// <param name="service">The primary service that knows about the gateway.</param>
        /// <param name="parent">The parent request (Profile, CustomerProfile).</param>
        /// <param name="requestingObject">The object that has supplied the parameters for the request.</param>
        /// <param name="requestType">The type of request.</param>
        internal CimCreateCustomerProfileTransactionRequest(
            ICimService service, 
            ICimRequest parent, 
            CimLibObjectBase requestingObject, 
            CimServiceRequestType requestType) 
            : base(service, parent, requestingObject, requestType)
        {
        }

        /// <summary>
        /// Initializes the request.
        /// </summary>
        /// <remarks>
        /// Creates the schema and sets the values property.
        /// </remarks>
        public override void Initialize()
        {
            // Uses the same schema setup as the payment profile base. A Schema that is already
            // assigned is kept, and Values is always replaced by an empty set over it, so values
            // set earlier are lost.
            base.Initialize();

            if (null == Schema)
            {
                Schema = CreateSchema();
            }

            Values = new PropertyValues(Schema);
        }

        /// <summary>
        /// Emits the nodes of the transaction request.
        /// </summary>
        /// <param name="nodeParent">The parent node for the transaction.</param>
        internal override void EmitRequestNodes(XmlNode nodeParent)
        {
            // One flag is shared by every append in the transaction, the reference id included. At
            // the end it decides whether the transaction element and extraOptions are written at
            // all.
            bool elementAppended = false;

            // This request requires merchant authentication.
            EmitMerchantAuthentication(nodeParent);

            // The requestId.
            AppendValueElement(nodeParent, PropertyId.General_ReferenceId, ref elementAppended);

            // The transaction node
            XmlNode nodeTransaction = XmlDocument.CreateElement("transaction");

            // The type-specific transaction node
            XmlNode nodeTypeSpecific = XmlDocument.CreateElement(GetTransactionTypeElement());

            // Appending the amount.
            AppendValueElement(nodeTypeSpecific, PropertyId.PaymentRequest_Amount, ref elementAppended);

            // then taxes, shipping, ...
            if (DependentRequests.ContainsKey(CimObjectType.ExtendedAmount))
            {
                // We have extended amount requests
                List<ICimRequest> dependentRequests = DependentRequests[CimObjectType.ExtendedAmount];

                // Iterate through the extended amount objects
                foreach (CimRequestObjectBase dependentRequest in dependentRequests)
                {
                    // We know we are going to have only one level
                    // of dependent requests.
                    if (dependentRequest.MetaValues.ContainsKey(MetaValueId.ExtendedAmountType))
                    {
                        // The cast assumes the meta value is a boxed ExtendedAmountType; any other
                        // boxed type throws InvalidCastException. Dependent requests without this
                        // meta value are skipped silently.
                        ExtendedAmountType extendedAmountType = 
                            (ExtendedAmountType)dependentRequest.MetaValues[MetaValueId.ExtendedAmountType];
                        // Output follows the order of the dependent list, not a fixed tax, duty,
                        // shipping order. A list holding Freight and then Tax emits shipping
                        // before tax. Types other than these three emit nothing.
                        switch (extendedAmountType)
                        {
                            case ExtendedAmountType.Tax:
                                EmitDependentRequest(
                                    nodeTypeSpecific, 
                                    dependentRequest, 
                                    "tax",
                                    ref elementAppended);
                                break;
                            case ExtendedAmountType.Duty:
                                EmitDependentRequest(
                                    nodeTypeSpecific, 
                                    dependentRequest, 
                                    "duty", 
                                    ref elementAppended);
                                break;
                            case ExtendedAmountType.Freight:
                                EmitDependentRequest(
                                    nodeTypeSpecific, 
                                    dependentRequest, 
                                    "shipping", 
                                    ref elementAppended);
                                break;
                        }
                    }
                }
            }

            // Then line items...
            EmitDependentRequestsOfType(
                nodeTypeSpecific, 
                CimObjectType.OrderLineItem, 
                "lineItems", 
                ref elementAppended);

            // customerProfileId
            AppendValueElement(
                nodeTypeSpecific, 
                PropertyId.PaymentRequest_CustomerProfileId, 
                ref elementAppended);

            // customerPaymentProfileId
            AppendValueElement(
                nodeTypeSpecific, 
                PropertyId.PaymentRequest_CustomerPaymentProfileId, 
                ref elementAppended);

            // The shipping address for this transaction
            AppendValueElement(
                nodeTypeSpecific, 
                PropertyId.PaymentRequest_ShippingAddressId, 
                ref elementAppended);

            // The optional order element
            bool elementAppendedOrder = false;
            // order groups the invoice number, description and purchase order number under its own
            // flag. It is omitted when all three are empty, and it never sets the main flag.
            XmlNode nodeOrder = XmlDocument.CreateElement("order");

            AppendValueElement(
                nodeOrder, 
                PropertyId.PaymentRequest_InvoiceNumber, 
                ref elementAppendedOrder);
            AppendValueElement(
                nodeOrder, 
                PropertyId.PaymentRequest_Description, 
                ref elementAppendedOrder);
            AppendValueElement(
                nodeOrder,
                PropertyId.PaymentRequest_PurchaseOrderNumber, 
                ref elementAppendedOrder);
            // Only a non-empty order is attached, and it is placed after the shipping address id
            // and before isTaxExempt, following the order of the appends.
            if (elementAppendedOrder)
            {
                nodeTypeSpecific.AppendChild(nodeOrder);
            }

            // isTaxExempt
            AppendValueElement(
                nodeTypeSpecific,
                PropertyId.PaymentRequest_IsTaxExempt,
                ref elementAppended);

            // isRecurringBilling
            AppendValueElement(
                nodeTypeSpecific,
                PropertyId.PaymentRequest_IsRecurringBilling,
                ref elementAppended);

            // The optional card code of the transaction (CVC)
            AppendValueElement(
                nodeTypeSpecific, 
                PropertyId.PaymentRequest_CreditCardCode, 
                ref elementAppended);

            // The approval code if doing a prior auth capture
            AppendValueElement(
                nodeTypeSpecific,
                PropertyId.PaymentRequest_ApprovalCode, 
                ref elementAppended);

            // Nothing more is emitted without transaction content
            if (!elementAppended)
            {
                // Returning here skips both the transaction element and extraOptions. Because the
                // reference id also sets the flag, this happens only when no value at all was
                // appended above.
                return;
            }

            // Hang it off the transaction
            nodeTransaction.AppendChild(nodeTypeSpecific);

            // Put the transaction in 
            nodeParent.AppendChild(nodeTransaction);

            // The extraOptions will follow to the back.
            StringBuilder optionsBuilder = new StringBuilder();

            // Specify the x_duplicate_window
            if (metaValues.ContainsKey(MetaValueId.TransactionDuplicateWindow))
            {
                // The cast requires a boxed int. A negative window is left out, while zero is
                // written; for example, 120 gives x_duplicate_window=120.
                int windowValue = (int)GetMetaValue(MetaValueId.TransactionDuplicateWindow);
                if (0 <= windowValue)
                {
                    optionsBuilder.AppendFormat("x_duplicate_window={0}", windowValue);
                }
            }

            // Append each custom field
            // collect the name value pairs
            // The as cast yields null when the meta value is missing or is not a string-to-string
            // dictionary, and then custom fields are skipped. Pairs are written in the
            // dictionary's enumeration order.
            Dictionary<string, string> customFields = GetMetaValue(MetaValueId.TransactionCustomFields) as Dictionary<string, string>;
            if (null != customFields)
            {
                foreach (KeyValuePair<string, string> kvp in customFields)
                {
                    // A separator goes in only after earlier content, so the string never starts
                    // with an ampersand. A window of 60 and a key "my field" give
                    // x_duplicate_window=60&my_field= followed by the escaped value.
                    if (0 < optionsBuilder.Length)
                    {
                        optionsBuilder.Append("&");
                    }

                    optionsBuilder.AppendFormat(
                        "{0}={1}",
                        EscapeCustomFieldName(kvp.Key),
                        EscapeText(kvp.Value));
                }
            }

            // The delimiter settings are always added as extraOptions
            if (0 < optionsBuilder.Length)
            {
                // The same separator rule applies before the fixed delimiter settings, which
                // always come last. With no window and no custom fields, the options string is
                // just those settings.
                optionsBuilder.Append("&");
            }
            optionsBuilder.Append("x_delim_data=TRUE&x_delim_char=%2C&x_encap_char=%7C");

            // Add the option values as a CDATA.
            XmlNode nodeOptions = XmlDocument.CreateElement("extraOptions");
            // The options are stored as CDATA, so the ampersands are kept as literal characters
            // instead of being turned into XML entities. extraOptions is appended after the
            // transaction element.
            XmlCDataSection cDataSection = XmlDocument.CreateCDataSection(optionsBuilder.ToString());
            nodeOptions.AppendChild(cDataSection);
            nodeParent.AppendChild(nodeOptions);
        }

        /// <summary>
        /// Replaces every character that is not a letter, digit or underscore with an underscore
        /// and keeps the length, so "x-ref.id" becomes "x_ref_id". Char.IsLetterOrDigit accepts
        /// non-ASCII letters, so "é" is kept. An empty key gives an empty name and an entry that
        /// starts with "=".
        /// </summary>
        private static string EscapeCustomFieldName(string fieldNameIn)
        {
            char[] fieldNameChars = fieldNameIn.ToCharArray();
            for (int i = 0; i < fieldNameChars.Length; i++)
            {
                char fieldNameChar = fieldNameChars[i];
                if (!Char.IsLetterOrDigit(fieldNameChar) && '_' != fieldNameChar)
                {
                    fieldNameChars[i] = '_';
                }
            }

            return new string(fieldNameChars);
        }

        /// <summary>
        /// This create request does not render an object.
        /// </summary>
        /// <param name="nodeParent">Unused.</param>
        /// <param name="elementAppended">Unused.</param>
        internal override void EmitRequestObjectContentNodes(
            XmlNode nodeParent,
            ref bool elementAppended)
        {
        }

        /// <summary>
        /// Creates the schema for the Transaction.
        /// </summary>
        /// <returns>Returns the PropertyDescriptors that represent the schema for a Transaction.</returns>
        internal static PropertyDescriptors CreateSchema()
        {
            // The transaction schema also declares the OrderLineItem properties. The amount and
            // unit price are MoneyValue, quantity is DoubleValue, the description is EscapedText
            // and the two flags are TrueFalse, while the rest use the constructor's default type.
            PropertyDescriptors schema = new PropertyDescriptors();

            schema.Add(PropertyId.General_ReferenceId, new PropertyDescriptor(PropertyId.General_ReferenceId));
            schema.Add(PropertyId.Authentication_MerchantId, new PropertyDescriptor(PropertyId.Authentication_MerchantId));
            schema.Add(PropertyId.Authentication_TransactionKey, new PropertyDescriptor(PropertyId.Authentication_TransactionKey));
            schema.Add(PropertyId.PaymentRequest_Amount, new PropertyDescriptor(PropertyId.PaymentRequest_Amount, PropertyDataType.MoneyValue));
            schema.Add(PropertyId.OrderLineItem_ID, new PropertyDescriptor(PropertyId.OrderLineItem_ID));
            schema.Add(PropertyId.OrderLineItem_Name, new PropertyDescriptor(PropertyId.OrderLineItem_Name));
            schema.Add(PropertyId.OrderLineItem_Description, new PropertyDescriptor(PropertyId.OrderLineItem_Description));
            schema.Add(PropertyId.OrderLineItem_Quantity, new PropertyDescriptor(PropertyId.OrderLineItem_Quantity, PropertyDataType.DoubleValue));
            schema.Add(PropertyId.OrderLineItem_UnitPrice, new PropertyDescriptor(PropertyId.OrderLineItem_UnitPrice, PropertyDataType.MoneyValue));
            schema.Add(PropertyId.OrderLineItem_IsTaxable, new PropertyDescriptor(PropertyId.OrderLineItem_IsTaxable, PropertyDataType.BooleanValue));
            schema.Add(PropertyId.PaymentRequest_CustomerProfileId, new PropertyDescriptor(PropertyId.PaymentRequest_CustomerProfileId));
            schema.Add(PropertyId.PaymentRequest_CustomerPaymentProfileId, new PropertyDescriptor(PropertyId.PaymentRequest_CustomerPaymentProfileId));
            schema.Add(PropertyId.PaymentRequest_ShippingAddressId, new PropertyDescriptor(PropertyId.PaymentRequest_ShippingAddressId));
            schema.Add(PropertyId.PaymentRequest_InvoiceNumber, new PropertyDescriptor(PropertyId.PaymentRequest_InvoiceNumber));
            schema.Add(PropertyId.PaymentRequest_Description, new PropertyDescriptor(PropertyId.PaymentRequest_Description, PropertyDataType.EscapedText));
            schema.Add(PropertyId.PaymentRequest_PurchaseOrderNumber, new PropertyDescriptor(PropertyId.PaymentRequest_PurchaseOrderNumber));
            schema.Add(PropertyId.PaymentRequest_IsTaxExempt, new PropertyDescriptor(PropertyId.PaymentRequest_IsTaxExempt, PropertyDataType.TrueFalse));
            schema.Add(PropertyId.PaymentRequest_IsRecurringBilling, new PropertyDescriptor(PropertyId.PaymentRequest_IsRecurringBilling, PropertyDataType.TrueFalse));
            schema.Add(PropertyId.PaymentRequest_CreditCardCode, new PropertyDescriptor(PropertyId.PaymentRequest_CreditCardCode));
            schema.Add(PropertyId.PaymentRequest_ApprovalCode, new PropertyDescriptor(PropertyId.PaymentRequest_ApprovalCode));

            return schema;
        }

        /// <summary>
        /// Converts the <see cref="BraneLia.CimLib.AuthorizeNet.TransactionType"/> metavalue to the correct
        /// transaction child element of the transaction element.
        /// </summary>
        /// <returns>The name of the child transaction element of the request.</returns>
        protected string GetTransactionTypeElement()
        {
            // Stays empty when the meta value matches none of the six cases below.
            string transactionTypeElementName = string.Empty;

            // defaults to AuthCapture
            TransactionType transactionType = TransactionType.AuthorizeAndCapture;
            // Without a TransactionType meta value, the request is an authorize-and-capture.
            if (metaValues.ContainsKey(MetaValueId.TransactionType))
            {
                // A stored value must be a boxed TransactionType, or the cast throws
                // InvalidCastException.
                transactionType = (TransactionType)metaValues[MetaValueId.TransactionType];
            }

            // Each transaction type maps to exactly one element name; for example, Refund gives
            // profileTransRefund and Void gives profileTransVoid.
            switch (transactionType)
            {
                case TransactionType.AuthorizeAndCapture:
                    transactionTypeElementName = "profileTransAuthCapture";
                    break;
                case TransactionType.AuthorizeOnly:
                    transactionTypeElementName = "profileTransAuthOnly";
                    break;
                case TransactionType.CaptureOnly:
                    transactionTypeElementName = "profileTransCaptureOnly";
                    break;
                case TransactionType.PriorAuthorizedCapture:
                    transactionTypeElementName = "profileTransPriorAuthCapture";
                    break;
                case TransactionType.Refund:
                    transactionTypeElementName = "profileTransRefund";
                    break;
                case TransactionType.Void:
                    transactionTypeElementName = "profileTransVoid";
                    break;
            }

            // EmitRequestNodes passes this name straight to CreateElement as the name of the
            // transaction's only child.
            return transactionTypeElementName;
        }

        /// <summary>
        /// True if the request contains a response message when created.
        /// </summary>
        /// <remarks>
        /// This create request always contains a response message.
        /// </remarks>
        protected override bool ContainsDirectResponse
        {
            get
            {
                // Unlike the payment profile create request, no validation mode is checked here: a
                // transaction always expects a direct response.
                return true;
            }
        }
    }
}
