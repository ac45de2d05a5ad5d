/*
 * These tests drive payments through a CimLib built by Gateway.NewCimLib and check both the XML
 * request text and the direct response values that come back. Quick charges are made from the
 * library, from a customer profile and from a payment profile. Detailed charges are built with
 * CreatePaymentRequest, filled in, then sent with Submit. Each test sets up its own profile with a
 * distinct merchant customer id, so tests share no state.
 */
using System;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class PaymentTests
    {
        /// <summary>
        /// Fails the test unless the response carries parsed direct response data, and returns that
        /// data so its values can be asserted.
        /// </summary>
        private static DirectResponseData Direct(GatewayResponse response)
        {
            return Assert.IsType<DirectResponseData>(response.ReturnData);
        }

        [Fact]
        public void QuickChargesReachTheGatewayWithTheirValues()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "charge-1");
            string paymentId = profile.PaymentProfiles[0].Id;

            // The full overload passes the card code, invoice number and description, and the
            // gateway echoes them back in the direct response fields asserted below.
            DirectResponseData byIds = Direct(cimLib.SubmitPayment(profile.Id, paymentId, 12.5m, "123", "INV-1", "first"));
            Assert.Equal(GatewayResponseResultCode.Success, byIds.Result);
            // The decimal 12.5 comes back formatted with two places, as "12.50".
            Assert.Equal("12.50", byIds.Values["Amount"]);
            Assert.Equal("INV-1", byIds.Values["InvoiceNumber"]);
            Assert.Equal("first", byIds.Values["Description"]);
            Assert.Equal("auth_capture", byIds.Values["TransactionType"]);

            // Each shorter overload gets a distinct amount, so the asserted amount shows which
            // call produced the response.
            Assert.Equal("3.00", Direct(cimLib.SubmitPayment(profile.Id, 3m)).Values["Amount"]);
            Assert.Equal("4.00", Direct(profile.SubmitPayment(4m)).Values["Amount"]);
            Assert.Equal("5.00", Direct(profile.SubmitPayment(paymentId, 5m)).Values["Amount"]);
            Assert.Equal("6.00", Direct(profile.PaymentProfiles[0].SubmitPayment(6m, "INV-6", "sixth")).Values["Amount"]);
            // Every quick charge above is sent as a customer profile transaction request.
            Assert.Equal(CimServiceRequestType.CreateCustomerProfileTransaction, cimLib.LastRequestType);
        }

        [Fact]
        public void QuickChargeUsesTheLowestPaymentProfileIdAndNeedsOne()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "charge-lowest");
            // A second card is added after the stored one, so the charge below must still go to
            // the first payment profile.
            profile.PaymentProfiles.Add(Gateway.NewCard(cimLib, "5424000000000015"));

            DirectResponseData direct = Direct(cimLib.SubmitPayment(profile.Id, 7m));
            // "Ada" is the cardholder on the stored profile's own card, which shows that the added
            // card was not charged.
            Assert.Equal("Ada", direct.Values["CardholderFirstName"]);
            // Empty xmlns attributes are stripped from the request text so that a plain substring
            // match can find the element.
            Assert.Contains("<customerPaymentProfileId>" + profile.PaymentProfiles[0].Id + "<", cimLib.LastResponse.RequestText.Replace(" xmlns=\"\"", ""));

            CustomerProfile empty = cimLib.CreateCustomerProfile();
            empty.MerchantCustomerId = "no-cards";
            cimLib.CustomerProfiles.Add(empty);
            // A profile with no payment profiles cannot be charged, whether by quick charge or by
            // building a request.
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.SubmitPayment(empty.Id, 1m));
            Assert.Throws<CimLibInvalidOperationException>(() => empty.CreatePaymentRequest());
        }

        [Fact]
        public void DetailedRequestSendsEveryValueSet()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "detail-1");
            PaymentRequest request = profile.CreatePaymentRequest();
            request.Amount = 20m;
            request.TransactionType = TransactionType.AuthorizeOnly;
            request.CreditCardCode = "999";
            request.OrderInvoiceNumber = "INV-20";
            // The description holds &, | and \ to check that these characters reach the direct
            // response unchanged.
            request.OrderDescription = "twenty & more | \\ end";
            request.PurchaseOrderNumber = "PO-7";
            request.IsTaxExempt = true;
            request.IsRecurringBilling = true;
            request.ShipToId = profile.ShipToAddresses[0].Id;
            request.DuplicateCheckTimeout = 120;
            request.CustomFields["gift wrap"] = "yes & bow";

            GatewayResponse response = request.Submit();

            Assert.Same(response, request.Response);
            DirectResponseData direct = Direct(response);
            Assert.Equal("auth_only", direct.Values["TransactionType"]);
            Assert.Equal("twenty & more | \\ end", direct.Values["Description"]);
            Assert.Equal("PO-7", direct.Values["PONumber"]);
            Assert.Equal("true", direct.Values["TaxExemptFlag"]);
            Assert.Equal("London", direct.Values["ShipToCity"]);
            Assert.Equal("yes & bow", direct.Values["Custom1"]);
            string sent = response.RequestText.Replace(" xmlns=\"\"", "");
            Assert.Contains("<recurringBilling>true</recurringBilling><cardCode>999</cardCode>", sent);
            // DuplicateCheckTimeout becomes x_duplicate_window, the space in the custom field name
            // becomes an underscore, and the value is percent-encoded.
            Assert.Contains("x_duplicate_window=120&gift_wrap=yes%20%26%20bow&x_delim_data=TRUE", sent);
        }

        [Theory]
        [InlineData(TransactionType.CaptureOnly, "profileTransCaptureOnly", "capture_only")]
        [InlineData(TransactionType.PriorAuthorizedCapture, "profileTransPriorAuthCapture", "prior_auth_capture")]
        [InlineData(TransactionType.Refund, "profileTransRefund", "credit")]
        [InlineData(TransactionType.Void, "profileTransVoid", "void")]
        public void EachTransactionTypeHasItsElement(TransactionType type, string element, string gatewayType)
        {
            CimLib cimLib = Gateway.NewCimLib();
            // Casting the enum into the merchant id gives each theory case its own profile.
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "type-" + (int)type);
            PaymentRequest request = profile.PaymentProfiles[0].CreatePaymentRequest();
            request.Amount = 1m;
            request.TransactionType = type;
            request.ApprovalCode = "ABC123";

            GatewayResponse response = request.Submit();

            Assert.Contains("<" + element + ">", response.RequestText.Replace(" xmlns=\"\"", ""));
            // No namespace stripping is needed here, as this element matches without it.
            Assert.Contains("<approvalCode>ABC123</approvalCode>", response.RequestText);
            Assert.Equal(gatewayType, Direct(response).Values["TransactionType"]);
        }

        [Fact]
        public void LineItemsAndExtendedAmountsReachTheTransaction()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "items-1");
            PaymentRequest request = profile.CreatePaymentRequest(profile.PaymentProfiles[0].Id);
            request.OrderLineItems.Add("A1", "Widget", "a widget", 2, 3.25m, true);
            OrderLineItem moved = request.OrderLineItems.Add("B2", "Bolt", "a bolt", 1, 1m, false);
            OrderLineItem removed = request.OrderLineItems.Add("C3", "Gadget", "a gadget", 1, 100m, false);
            // C3 is removed outright, and B2 is removed and put back at index 0, so the list goes
            // B2 then A1.
            request.OrderLineItems.Remove(removed);
            request.OrderLineItems.Remove(moved);
            request.OrderLineItems.Insert(0, moved);
            request.Tax.Name = "VAT";
            request.Tax.Amount = 1.30m;
            request.Freight.Amount = 4m;
            request.Duty.Description = "import";
            request.Duty.Amount = 0.70m;
            // A1 gives 2 × 3.25 = 6.50 and B2 gives 1 × 1.00, so the total is 7.50; C3 no longer
            // counts.
            Assert.Equal(7.50m, request.OrderLineItems.TotalAmount);
            // With every flag true, the total is 7.50 + 1.30 tax + 4.00 freight + 0.70 duty =
            // 13.50.
            request.Amount = request.CalculateTotalAmount(true, true, true, true);
            Assert.Equal(13.50m, request.Amount);

            GatewayResponse response = request.Submit();

            DirectResponseData direct = Direct(response);
            Assert.Equal("1.30", direct.Values["TaxAmount"]);
            Assert.Equal("4.00", direct.Values["FreightAmount"]);
            Assert.Equal("0.70", direct.Values["DutyAmount"]);
            string sent = response.RequestText.Replace(" xmlns=\"\"", "");
            Assert.Contains("<tax><name>VAT</name><amount>1.30</amount></tax>", sent);
            // B2's element ends just before A1's begins, which shows that the line items are sent
            // in list order after the Insert.
            Assert.Contains("</taxable></lineItems><lineItems><itemID>A1</itemID><name>Widget</name><description>a widget</description><quantity>2</quantity><unitPrice>3.25</unitPrice><taxable>true</taxable></lineItems>", sent);
            Assert.DoesNotContain("Gadget", sent);
        }

        [Fact]
        public void DirectResponseHashIsCheckedWithTheHashKey()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "hash-1");

            DirectResponseData direct = Direct(profile.SubmitPayment(9.99m));

            Assert.False(string.IsNullOrEmpty(direct.TransactionId));
            Assert.Equal(6, direct.ApprovalCode.Length);
            Assert.Equal("1", direct.ReasonCode);
            // The hash matches only with Gateway.HashKey; any other key gives NoMatch, and an
            // Unknown hash type gives NotSupported.
            Assert.Equal(DirectResponseHashResult.Success, direct.ValidateHash(DirectResponseHashType.AuthorizeNetMD5, Gateway.HashKey));
            Assert.Equal(DirectResponseHashResult.NoMatch, direct.ValidateHash(DirectResponseHashType.AuthorizeNetMD5, "other key"));
            Assert.Equal(DirectResponseHashResult.NotSupported, direct.ValidateHash(DirectResponseHashType.Unknown, Gateway.HashKey));
        }

        [Fact]
        public void AmountThatIsNotPositiveIsAnErrorResponse()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "zero-1");

            // A zero amount does not throw; it comes back as an error result in the direct
            // response.
            DirectResponseData direct = Direct(profile.SubmitPayment(0m));

            Assert.True(direct.ErrorsOccurred);
            Assert.Equal(GatewayResponseResultCode.Error, direct.Result);
        }
    }
}
