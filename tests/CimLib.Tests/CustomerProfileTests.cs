/*
 * Checks the customer profile lifecycle against the gateway that Gateway starts. It covers
 * creation with child cards and addresses, reads by Id, Save and how it moves LoadState, calls
 * that are refused, refresh, and removal through the collection. It also covers filling
 * CustomerProfiles with PopulateFromGateway, its progress events and lazy loading. Every test
 * builds its own CimLib. The populate tests store profiles through a second CimLib, so the one
 * that loads begins with nothing of its own.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class CustomerProfileTests
    {
        [Fact]
        public void CreatedProfileWithChildrenIsReadBackWithItsFieldsAndIds()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "create-1");

            // Adding through CustomerProfiles stores the profile, so it now holds a
            // gateway-assigned Id and is LiveInSync.
            Assert.False(string.IsNullOrEmpty(profile.Id));
            Assert.Equal(CimObjectLoadState.LiveInSync, profile.LoadState);
            // The card and address added before the profile was stored get Ids too; each
            // collection answers both by position and by Id with the same instance.
            PaymentProfile card = profile.PaymentProfiles[0];
            CustomerAddress address = profile.ShipToAddresses[0];
            Assert.Same(card, profile.PaymentProfiles[card.Id]);
            Assert.Same(address, profile.ShipToAddresses[address.Id]);
            Assert.Equal(CimObjectLoadState.LiveInSync, card.LoadState);
            Assert.Same(profile, cimLib.CustomerProfiles[profile.Id]);

            // GetCustomerProfile builds a separate object from the stored data; the card number
            // comes back as XXXX plus its last four digits.
            CustomerProfile read = cimLib.GetCustomerProfile(profile.Id);
            Assert.Equal("create-1", read.MerchantCustomerId);
            Assert.Equal("create-1@example.com", read.Email);
            Assert.Equal("XXXX1111", read.PaymentProfiles[card.Id].CreditCardNumber);
            Assert.Equal("London", read.ShipToAddresses[address.Id].City);
        }

        [Fact]
        public void AddNewCreatesTheProfileAndAddsIt()
        {
            CimLib cimLib = Gateway.NewCimLib();

            // The arguments are merchant customer id, description and email, in the order the
            // assertions read them back; the return value is the new Id.
            string id = cimLib.CustomerProfiles.AddNew("addnew-1", "by AddNew", "addnew@example.com");

            Assert.False(string.IsNullOrEmpty(id));
            Assert.Equal("by AddNew", cimLib.CustomerProfiles[id].Description);
            Assert.Equal("addnew@example.com", cimLib.GetCustomerProfile(id).Email);
        }

        [Fact]
        public void UnknownProfileGivesNullAndAGatewayError()
        {
            CimLib cimLib = Gateway.NewCimLib();

            // With ThrowOnGatewayError not set, an Id the gateway does not hold gives null instead
            // of an exception. The failure is kept in LastResponse and as one GatewayErrors entry
            // tagged with its request type.
            Assert.Null(cimLib.GetCustomerProfile("999999"));
            Assert.True(cimLib.LastResponse.ErrorsOccurred);
            Assert.Equal(CimServiceRequestType.GetCustomerProfile, Assert.Single(cimLib.GatewayErrors).RequestType);
        }

        [Fact]
        public void SaveSendsTheChangeAndBringsTheProfileInSync()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "update-1");

            // Changing a field of a LiveInSync object makes it LiveModified; Save sends
            // UpdateCustomerProfile and brings it back to LiveInSync.
            profile.Description = "changed";
            Assert.Equal(CimObjectLoadState.LiveModified, profile.LoadState);
            GatewayResponse response = profile.Save();

            Assert.False(response.ErrorsOccurred);
            Assert.Equal(CimServiceRequestType.UpdateCustomerProfile, cimLib.LastRequestType);
            Assert.Equal(CimObjectLoadState.LiveInSync, profile.LoadState);
            Assert.Equal("changed", cimLib.GetCustomerProfile(profile.Id).Description);
        }

        [Fact]
        public void SaveRefusesObjectsNotOnTheGateway()
        {
            CimLib cimLib = Gateway.NewCimLib();
            // A profile from CreateCustomerProfile has no Id on the gateway yet, so Save throws
            // once it has changes.
            CustomerProfile fresh = cimLib.CreateCustomerProfile();
            fresh.MerchantCustomerId = "never-added";
            Assert.Throws<CimLibInvalidOperationException>(() => fresh.Save());

            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "deleted-1");
            // Removing through the collection deletes the profile and marks it Deleted, and Save
            // on a Deleted object throws as well.
            cimLib.CustomerProfiles.Remove(profile);
            Assert.Equal(CimObjectLoadState.Deleted, profile.LoadState);
            Assert.Throws<CimLibInvalidOperationException>(() => profile.Save());
        }

        [Fact]
        public void LoadStateRulesRefuseWhatTheGatewayCannotTake()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "rules-1");

            // Save on a new, unchanged profile returns null. Adding a second instance of a profile
            // already on the gateway throws. Setting Id on a live object throws, and the refused
            // assignment leaves LoadState at LiveModified.
            Assert.Null(cimLib.CreateCustomerProfile().Save());
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.CustomerProfiles.Add(cimLib.GetCustomerProfile(profile.Id)));
            profile.Description = "changed";
            Assert.Throws<CimLibInvalidOperationException>(() => profile.Id = "1");
            Assert.Equal(CimObjectLoadState.LiveModified, profile.LoadState);
        }

        [Fact]
        public void RefreshFromGatewayReloadsTheStoredValues()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "refresh-1");
            // other is a second instance of the same stored profile, so saving it changes the
            // gateway copy without touching profile.
            CustomerProfile other = cimLib.GetCustomerProfile(profile.Id);
            other.Email = "new@example.com";
            other.Save();

            profile.RefreshFromGateway();

            Assert.Equal("new@example.com", profile.Email);
            // Refresh rebuilds the child collections from the stored data, and the single card
            // stays a single entry.
            Assert.Single(profile.PaymentProfiles);
            // RefreshFromGateway needs an object that is already on the gateway; a new profile
            // throws.
            Assert.Throws<CimLibInvalidOperationException>(() => cimLib.CreateCustomerProfile().RefreshFromGateway());
        }

        [Fact]
        public void RemoveDeletesTheProfileFromTheGateway()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile first = Gateway.NewStoredProfile(cimLib, "remove-1");
            CustomerProfile second = Gateway.NewStoredProfile(cimLib, "remove-2");
            CustomerProfile third = Gateway.NewStoredProfile(cimLib, "remove-3");

            // Remove takes either the instance or its Id; after two removals, RemoveAt(0) takes
            // third, the only one left.
            Assert.True(cimLib.CustomerProfiles.Remove(first));
            Assert.True(cimLib.CustomerProfiles.Remove(second.Id));
            cimLib.CustomerProfiles.RemoveAt(0);

            Assert.Empty(cimLib.CustomerProfiles);
            Assert.Equal(CimServiceRequestType.DeleteCustomerProfile, cimLib.LastRequestType);
            Assert.Null(cimLib.GetCustomerProfile(third.Id));
        }

        [Fact]
        public void PopulateLoadsEveryProfileAndReportsProgress()
        {
            // Tests run one at a time against one shared gateway, so it also holds profiles from
            // other tests. The counts below are therefore compared with each other, never with a
            // fixed number.
            CimLib creator = Gateway.NewCimLib();
            CustomerProfile stored = Gateway.NewStoredProfile(creator, "populate-1");
            CimLib cimLib = Gateway.NewCimLib();
            List<string> reported = new List<string>();
            PopulateCompletedEventArgs completed = null;
            // PopulateProgress fires once for each loaded profile with its Id; PopulateCompleted
            // fires at the end with Loaded, Total and Stopped.
            cimLib.PopulateProgress += (sender, args) => reported.Add(args.Id);
            cimLib.PopulateCompleted += (sender, args) => completed = args;

            GatewayResponse response = cimLib.PopulateFromGateway();

            Assert.False(response.ErrorsOccurred);
            Assert.Equal(cimLib.CustomerProfiles.Count, reported.Count);
            Assert.Equal(reported.Count, completed.Loaded);
            Assert.False(completed.Stopped);
            Assert.Equal("populate-1", cimLib.CustomerProfiles[stored.Id].MerchantCustomerId);
            // Enumerating the loaded collection must visit exactly Total profiles.
            int seen = 0;
            foreach (CustomerProfile profile in cimLib.CustomerProfiles)
            {
                seen++;
            }
            Assert.Equal(completed.Total, seen);
        }

        [Fact]
        public void ProgressHandlerCanStopTheLoad()
        {
            CimLib creator = Gateway.NewCimLib();
            Gateway.NewStoredProfile(creator, "stop-1");
            Gateway.NewStoredProfile(creator, "stop-2");
            CimLib cimLib = Gateway.NewCimLib();
            PopulateCompletedEventArgs completed = null;
            // Setting Stop in the first progress event ends the load after that profile, giving
            // Loaded 1 and Stopped true. The two stored profiles make sure there was more to load.
            cimLib.PopulateProgress += (sender, args) => args.Stop = true;
            cimLib.PopulateCompleted += (sender, args) => completed = args;

            cimLib.PopulateFromGateway(PopulateFromGatewayMethod.Immediate);

            Assert.True(completed.Stopped);
            Assert.Equal(1, completed.Loaded);
            Assert.Single(cimLib.CustomerProfiles);
        }

        [Fact]
        public void LazyLoadFetchesAProfileOnFirstUseAndSavesItAsAnUpdate()
        {
            CimLib creator = Gateway.NewCimLib();
            CustomerProfile stored = Gateway.NewStoredProfile(creator, "lazy-1");
            CimLib cimLib = Gateway.NewCimLib();

            // LazyLoad only fetches Ids, so each profile starts as LiveIdOnly. Reading a field
            // loads it and makes it LiveInSync, and since it is on the gateway a later Save is an
            // update that creator can read back.
            cimLib.PopulateFromGateway(PopulateFromGatewayMethod.LazyLoad);
            CustomerProfile lazy = cimLib.CustomerProfiles[stored.Id];
            Assert.Equal(CimObjectLoadState.LiveIdOnly, lazy.LoadState);

            Assert.Equal("lazy-1", lazy.MerchantCustomerId);
            Assert.Equal(CimObjectLoadState.LiveInSync, lazy.LoadState);
            lazy.Description = "lazy change";
            lazy.Save();

            Assert.Equal(CimServiceRequestType.UpdateCustomerProfile, cimLib.LastRequestType);
            Assert.Equal("lazy change", creator.GetCustomerProfile(stored.Id).Description);
        }
    }
}
