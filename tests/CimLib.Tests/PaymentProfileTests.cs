/*
 * Covers payment profiles under a stored customer profile. It runs a card through create, read,
 * update, refresh and delete, and checks bank account fields and how an account type with no name
 * reads back. It also checks the element order of a driver's license, setters that reject bad
 * values, and validation with its modes. Cards come from Gateway.NewCard and are added through a
 * live profile's PaymentProfiles, which sends the create call at once.
 */
using System;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class PaymentProfileTests
    {
        [Fact]
        public void CardProfileIsAddedReadUpdatedAndRemoved()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "pp-1");
            PaymentProfile card = Gateway.NewCard(cimLib, "5424000000000015");

            // Adding to a live profile's collection creates the card on the gateway right away and
            // leaves it LiveInSync.
            profile.PaymentProfiles.Add(card);
            Assert.Equal(CimServiceRequestType.CreateCustomerPaymentProfile, cimLib.LastRequestType);
            Assert.Equal(CimObjectLoadState.LiveInSync, card.LoadState);

            // Read back, the card number is masked to XXXX plus its last four digits.
            PaymentProfile read = cimLib.GetPaymentProfile(profile.Id, card.Id);
            Assert.Equal("XXXX0015", read.CreditCardNumber);
            Assert.Equal("Lovelace", read.LastName);

            card.City = "Paris";
            Assert.False(card.Save().ErrorsOccurred);
            Assert.Equal(CimServiceRequestType.UpdateCustomerPaymentProfile, cimLib.LastRequestType);
            Assert.Equal("Paris", cimLib.GetPaymentProfile(profile.Id, card.Id).City);

            // RefreshFromGateway drops the unsaved Rome and restores the stored Paris.
            card.City = "Rome";
            card.RefreshFromGateway();
            Assert.Equal("Paris", card.City);

            // Remove by Id returns true and deletes the card; a read afterwards gives null.
            Assert.True(profile.PaymentProfiles.Remove(card.Id));
            Assert.Equal(CimServiceRequestType.DeleteCustomerPaymentProfile, cimLib.LastRequestType);
            Assert.Null(cimLib.GetPaymentProfile(profile.Id, card.Id));
        }

        [Fact]
        public void BankAccountProfileKeepsItsAccountFields()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "pp-bank");
            PaymentProfile bank = cimLib.CreatePaymentProfile();
            bank.CustomerType = CustomerType.Business;
            bank.BankAccountType = BankAccountType.Savings;
            bank.BankRoutingNumber = "123456789";
            bank.BankAccountNumber = "987654321";
            bank.BankNameOnAccount = "Ada Lovelace";
            bank.ECheckType = ECheckType.WEB;

            profile.PaymentProfiles.Add(bank);
            PaymentProfile read = cimLib.GetPaymentProfile(profile.Id, bank.Id);

            // The enum fields come back unchanged, while routing and account numbers come back
            // masked like card numbers.
            Assert.Equal(CustomerType.Business, read.CustomerType);
            Assert.Equal(BankAccountType.Savings, read.BankAccountType);
            Assert.Equal("XXXX6789", read.BankRoutingNumber);
            Assert.Equal("XXXX4321", read.BankAccountNumber);
            Assert.Equal(ECheckType.WEB, read.ECheckType);

            // An account type the library has no name for reads as Unknown.
            string reply = Gateway.Post("<createCustomerPaymentProfileRequest xmlns=\"AnetApi/xml/v1/schema/AnetApiSchema.xsd\">"
                + "<merchantAuthentication><name>test-login</name><transactionKey>test-key</transactionKey></merchantAuthentication>"
                + "<customerProfileId>" + profile.Id + "</customerProfileId><paymentProfile><payment><bankAccount>"
                + "<accountType>moneyMarket</accountType><routingNumber>123456789</routingNumber><accountNumber>987654321</accountNumber>"
                + "<nameOnAccount>Ada Lovelace</nameOnAccount></bankAccount></payment></paymentProfile></createCustomerPaymentProfileRequest>");
            // The hand-written create succeeds, so the profile now holds a bank account whose type
            // the reader has no name for.
            Assert.Contains("<resultCode>Ok</resultCode>", reply);
            Assert.Contains(cimLib.GetCustomerProfile(profile.Id).PaymentProfiles, p => p.BankAccountType == BankAccountType.Unknown);
        }

        [Fact]
        public void DriversLicenseIsSentNumberBeforeState()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "pp-license");
            PaymentProfile card = Gateway.NewCard(cimLib, "4012888818888");
            card.CustomerDriversLicenseNumber = "D1234567";
            card.CustomerDriversLicenseState = "WA";

            profile.PaymentProfiles.Add(card);

            // RequestText keeps the XML that was sent. Inside driversLicense the number must come
            // before the state, checked by comparing the first positions after the element opens.
            string sent = cimLib.LastResponse.RequestText;
            int license = sent.IndexOf("<driversLicense");
            Assert.True(license >= 0 && sent.IndexOf("<number", license) < sent.IndexOf("<state", license));
        }

        [Fact]
        public void PropertyConstraintsRejectBadValuesAndKeepTheOldOne()
        {
            CimLib cimLib = Gateway.NewCimLib();
            PaymentProfile profile = cimLib.CreatePaymentProfile();
            profile.CreditCardNumber = "4111111111111111";

            // A rejected value throws CimLibPropertyConstraintException naming the object and
            // keeps the previous number; the masked form XXXX1111 is accepted.
            CimLibPropertyConstraintException e = Assert.Throws<CimLibPropertyConstraintException>(() => profile.CreditCardNumber = "4111-1111");
            Assert.Same(profile, e.ExceptionSource);
            Assert.Equal("4111111111111111", profile.CreditCardNumber);
            profile.CreditCardNumber = "XXXX1111";
            // A routing number of eight digits, the state written out as Texas, and a license
            // number of 1234 are each rejected.
            Assert.Throws<CimLibPropertyConstraintException>(() => profile.BankRoutingNumber = "12345678");
            Assert.Throws<CimLibPropertyConstraintException>(() => profile.State = "Texas");
            Assert.Throws<CimLibPropertyConstraintException>(() => profile.CustomerDriversLicenseNumber = "1234");
        }

        [Fact]
        public void ValidateReturnsThePlainDirectResponseAndLeavesSaveAnUpdate()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "pp-validate");
            PaymentProfile card = profile.PaymentProfiles[0];
            // Validate with testMode against the stored address sends
            // ValidateCustomerPaymentProfile. Its ReturnData is DirectResponseData with Values
            // keyed by field name, so ShipToCity holds the address's London.
            card.ValidationMode = ValidationMode.testMode;

            GatewayResponse response = card.Validate(profile.ShipToAddresses[0].Id);

            Assert.Equal(CimServiceRequestType.ValidateCustomerPaymentProfile, cimLib.LastRequestType);
            DirectResponseData direct = Assert.IsType<DirectResponseData>(response.ReturnData);
            Assert.Equal(GatewayResponseResultCode.Success, direct.Result);
            Assert.Equal("London", direct.Values["ShipToCity"]);

            // Validating does not change how Save is sent; the next Save is still an update.
            card.Company = "Engines";
            card.Save();
            Assert.Equal(CimServiceRequestType.UpdateCustomerPaymentProfile, cimLib.LastRequestType);

            // A validation the gateway refuses, thrown to the caller, leaves Save an update too.
            cimLib.ThrowOnGatewayError = true;
            // Because ThrowOnGatewayError is set, the refused Validate throws, and the following
            // Save must still return no errors.
            card.ValidationMode = ValidationMode.None;
            Assert.Throws<CimLibGatewayException>(() => card.Validate());
            card.Company = "Looms";
            Assert.False(card.Save().ErrorsOccurred);
            Assert.Equal(CimServiceRequestType.UpdateCustomerPaymentProfile, cimLib.LastRequestType);
        }

        [Fact]
        public void ValidationModeOnANewPaymentProfileIsSent()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "pp-mode");
            PaymentProfile card = Gateway.NewCard(cimLib, "4007000000027");
            // A ValidationMode set on a new card goes into its create request as a validationMode
            // element holding the mode's name.
            card.ValidationMode = ValidationMode.liveMode;

            profile.PaymentProfiles.Add(card);

            Assert.Contains(">liveMode</validationMode>", cimLib.LastResponse.RequestText);
        }
    }
}
