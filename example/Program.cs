/*
 * A short tour of the library from a caller's code: it starts the gateway stand-in, routes the
 * test gateway to it, creates a customer profile with a card and a shipping address, and charges
 * the profile with line items and tax, printing what comes back.
 */
using System;
using BraneLia.CimLib.Stubs;

namespace BraneLia.CimLib.Example
{
    internal static class Program
    {
        private static int Main()
        {
            using (GatewayStandIn gateway = new GatewayStandIn("example-hash"))
            {
                gateway.Start();
                gateway.RouteTestGateway();
                Console.WriteLine("Gateway stand-in at {0}", gateway.Url);

                // No licence key: trial mode, against the test gateway.
                CimLib cimLib = new CimLib();
                cimLib.ApiLogin = "example-login";
                cimLib.TransactionKey = "example-key";
                Console.WriteLine("Licensed: {0}, gateway: {1}", cimLib.IsLicenseKeyValid, cimLib.GatewayUrl);

                CustomerProfile profile = cimLib.CreateCustomerProfile();
                profile.MerchantCustomerId = "cust-42";
                profile.Email = "ada@example.com";

                PaymentProfile card = cimLib.CreatePaymentProfile();
                card.FirstName = "Ada";
                card.LastName = "Lovelace";
                card.CreditCardNumber = "4111111111111111";
                card.CreditCardExpiration = new DateTime(2030, 12, 1);
                // The card and the address are attached while the profile is still local; the
                // gateway call comes when the profile is added to CustomerProfiles below.
                profile.PaymentProfiles.Add(card);

                CustomerAddress address = cimLib.CreateShipToAddress();
                address.FirstName = "Ada";
                address.LastName = "Lovelace";
                address.City = "London";
                profile.ShipToAddresses.Add(address);

                // Adding the profile is the step that creates it on the gateway; the outcome is
                // read from LastResponse rather than from a return value.
                cimLib.CustomerProfiles.Add(profile);
                if (cimLib.LastResponse.ErrorsOccurred)
                {
                    return Fail(cimLib.LastResponse);
                }
                Console.WriteLine("Customer profile {0}, payment profile {1}, address {2}", profile.Id, card.Id, address.Id);

                // Uses card.Id, which is read only after the profile's creation has passed the
                // error check above.
                PaymentRequest request = profile.CreatePaymentRequest(card.Id);
                request.OrderLineItems.Add("W-1", "Widget", "a widget", 2, 10.00m, true);
                request.Tax.Name = "VAT";
                request.Tax.Amount = 4.00m;
                request.ShipToId = address.Id;
                request.OrderInvoiceNumber = "INV-1";
                // The amount is computed by the request from what it holds rather than typed in,
                // so it stays in step with the items; the four flags choose what
                // CalculateTotalAmount counts.
                request.Amount = request.CalculateTotalAmount(true, true, false, false);

                GatewayResponse response = request.Submit();
                // The as cast gives null when ReturnData is not a DirectResponseData, so the check
                // below also stops on a reply without a direct response.
                DirectResponseData direct = response.ReturnData as DirectResponseData;
                if (response.ErrorsOccurred || direct == null)
                {
                    return Fail(response);
                }
                Console.WriteLine("Transaction {0}: {1} ({2}), approval code {3}, amount {4}, tax {5}",
                    direct.TransactionId, direct.Result, direct.ReasonText, direct.ApprovalCode,
                    direct.Values["Amount"], direct.Values["TaxAmount"]);
                Console.WriteLine("Hash check: {0}", direct.ValidateHash(DirectResponseHashType.AuthorizeNetMD5, gateway.HashKey));
                // The exit code is 0 only for a Success result; any other result code gives 1.
                return direct.Result == GatewayResponseResultCode.Success ? 0 : 1;
            }
        }

        /// <summary>
        /// Prints the response's reason and returns 1, so callers can return its value straight out
        /// of Main as the exit code.
        /// </summary>
        private static int Fail(GatewayResponse response)
        {
            Console.WriteLine("Gateway error {0}: {1}", response.ReasonCode, response.ReasonText);
            return 1;
        }
    }
}
