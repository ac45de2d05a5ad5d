/*
 * Supplies the root XML element name for each CIM request type, such as
 * createCustomerProfileRequest for CreateCustomerProfile. RootXmlElementMapItem only pairs a
 * request type with its element name, so the static Map can be built from an array of pairs in one
 * initializer. Lookups go through GetElementForRequestType, which tolerates unmapped types.
 */
using System.Collections.Generic;

using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// Holds one request type and element name until kvp turns them into a dictionary entry. kvp
    /// builds a new pair on every read.
    /// </summary>
    internal class RootXmlElementMapItem
    {
        private CimServiceRequestType requestType;
        private string xmlElement;

        internal RootXmlElementMapItem(CimServiceRequestType requestType, string xmlElement)
        {
            this.requestType = requestType;
            this.xmlElement = xmlElement;
        }

        internal KeyValuePair<CimServiceRequestType, string> kvp
        {
            get
            {
                return new KeyValuePair<CimServiceRequestType, string>(requestType, xmlElement);
            }
        }
    }


    internal static class CimRootXmlElementMap
    {
        /// <summary>
        /// Built once when the type is initialized, with fifteen entries for the same fifteen
        /// request types the response parser handles. Each element name is the request name in
        /// camel case followed by Request.
        /// </summary>
        internal static readonly CimServiceRequestTypeDictionary<string> Map = 
            new CimServiceRequestTypeDictionary<string>(new KeyValuePair<CimServiceRequestType, string>[] {
            new RootXmlElementMapItem(CimServiceRequestType.CreateCustomerPaymentProfile, "createCustomerPaymentProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.CreateCustomerProfile, "createCustomerProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.CreateCustomerProfileTransaction, "createCustomerProfileTransactionRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.CreateCustomerShippingAddress, "createCustomerShippingAddressRequest").kvp,

            new RootXmlElementMapItem(CimServiceRequestType.DeleteCustomerPaymentProfile, "deleteCustomerPaymentProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.DeleteCustomerProfile, "deleteCustomerProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.DeleteCustomerShippingAddress, "deleteCustomerShippingAddressRequest").kvp,
                                    
            new RootXmlElementMapItem(CimServiceRequestType.GetCustomerPaymentProfile, "getCustomerPaymentProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.GetCustomerProfile, "getCustomerProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.GetCustomerProfileIds, "getCustomerProfileIdsRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.GetCustomerShippingAddress, "getCustomerShippingAddressRequest").kvp,

            new RootXmlElementMapItem(CimServiceRequestType.UpdateCustomerPaymentProfile, "updateCustomerPaymentProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.UpdateCustomerProfile, "updateCustomerProfileRequest").kvp,
            new RootXmlElementMapItem(CimServiceRequestType.UpdateCustomerShippingAddress, "updateCustomerShippingAddressRequest").kvp,

            new RootXmlElementMapItem(CimServiceRequestType.ValidateCustomerPaymentProfile, "validateCustomerPaymentProfileRequest").kvp
        });


        /// <summary>
        /// Returns string.Empty instead of throwing when a request type has no entry, so a missing
        /// mapping shows up as an empty element name.
        /// </summary>
        internal static string GetElementForRequestType(CimServiceRequestType requestType)
        {
            string result = string.Empty;
            if (Map.ContainsKey(requestType))
            {
                result = Map[requestType];
            }
            return result;
        }

    }
}
