/*
 * Takes one shipping address through its whole life on a stored profile. Adding it to
 * ShipToAddresses sends a create and indexes it by its new Id, and Save after a change sends an
 * update. RefreshFromGateway replaces an unsaved edit with the stored value, and Remove sends a
 * delete, after which a read gives null. Each step checks LastRequestType, so the steps must run
 * in this order.
 */
using System;
using Xunit;

namespace BraneLia.CimLib.Tests
{
    public class CustomerAddressTests
    {
        [Fact]
        public void AddressIsAddedReadUpdatedAndRemoved()
        {
            CimLib cimLib = Gateway.NewCimLib();
            CustomerProfile profile = Gateway.NewStoredProfile(cimLib, "addr-1");
            CustomerAddress address = Gateway.NewAddress(cimLib, "Berlin");

            profile.ShipToAddresses.Add(address);
            Assert.Equal(CimServiceRequestType.CreateCustomerShippingAddress, cimLib.LastRequestType);
            Assert.Same(address, profile.ShipToAddresses[address.Id]);
            Assert.Equal("Berlin", cimLib.GetShipToAddress(profile.Id, address.Id).City);

            address.Zip = "10115";
            Assert.False(address.Save().ErrorsOccurred);
            Assert.Equal(CimServiceRequestType.UpdateCustomerShippingAddress, cimLib.LastRequestType);
            address.Zip = "99999";
            address.RefreshFromGateway();
            Assert.Equal("10115", address.Zip);

            Assert.True(profile.ShipToAddresses.Remove(address));
            Assert.Equal(CimServiceRequestType.DeleteCustomerShippingAddress, cimLib.LastRequestType);
            Assert.Null(cimLib.GetShipToAddress(profile.Id, address.Id));
        }
    }
}
