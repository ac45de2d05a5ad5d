using System;
using System.Net;
using BraneLia.CimLib.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BraneLia.CimLib.Tests
{
    /// <summary>
    /// Starts one gateway stand-in for the test run and routes the test gateway's address to it;
    /// the library itself runs unlicensed, as a caller's code would.
    /// </summary>
    internal static class Gateway
    {
        internal const string HashKey = "test-hash";
        internal const string Login = "test-login";

        private static readonly GatewayStandIn standIn = Start();

        private static GatewayStandIn Start()
        {
            GatewayStandIn gateway = new GatewayStandIn(HashKey);
            gateway.Start();
            gateway.RouteTestGateway();
            return gateway;
        }

        internal static CimLib NewCimLib()
        {
            GC.KeepAlive(standIn);
            CimLib cimLib = new CimLib();
            cimLib.ApiLogin = Login;
            cimLib.TransactionKey = "test-key";
            return cimLib;
        }

        /// <summary>Posts a request the library would not write and returns the reply.</summary>
        internal static string Post(string request)
        {
            GC.KeepAlive(standIn);
            using (WebClient client = new WebClient())
            {
                return client.UploadString(new CimLib().GatewayUrl, request);
            }
        }

        internal static PaymentProfile NewCard(CimLib cimLib, string number)
        {
            PaymentProfile card = cimLib.CreatePaymentProfile();
            card.FirstName = "Ada";
            card.LastName = "Lovelace";
            card.CreditCardNumber = number;
            card.CreditCardExpiration = new DateTime(2030, 12, 1);
            return card;
        }

        internal static CustomerAddress NewAddress(CimLib cimLib, string city)
        {
            CustomerAddress address = cimLib.CreateShipToAddress();
            address.FirstName = "Ada";
            address.LastName = "Lovelace";
            address.City = city;
            return address;
        }

        /// <summary>A profile stored on the stand-in, with one card and one address.</summary>
        internal static CustomerProfile NewStoredProfile(CimLib cimLib, string merchantCustomerId)
        {
            CustomerProfile profile = cimLib.CreateCustomerProfile();
            profile.MerchantCustomerId = merchantCustomerId;
            profile.Email = merchantCustomerId + "@example.com";
            profile.PaymentProfiles.Add(NewCard(cimLib, "4111111111111111"));
            profile.ShipToAddresses.Add(NewAddress(cimLib, "London"));
            cimLib.CustomerProfiles.Add(profile);
            return profile;
        }
    }
}
