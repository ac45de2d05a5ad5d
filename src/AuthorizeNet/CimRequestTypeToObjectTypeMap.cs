/*
 * Maps each CIM service request type to the kind of object that request works on, so code that
 * holds only a request type can find which object it concerns. The table is a static dictionary
 * filled once from fourteen key-value pairs. GetObjectType is the lookup, and it falls back to
 * CimObjectType.Unknown for any request type not listed.
 */
using BraneLia.CimLib.Common;
using System.Collections.Generic;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    internal static class CimRequestTypeToObjectTypeMap
    {
        /// <summary>
        /// Several request types share one object type. The five payment profile requests, Validate
        /// included, map to PaymentProfile. The create, delete, get and update requests map to
        /// CustomerProfile for profiles and to CustomerAddress for shipping addresses, four each.
        /// Only CreateCustomerProfileTransaction maps to TransactionRequest. A new request type
        /// needs an entry here, or GetObjectType returns Unknown for it.
        /// </summary>
        internal static readonly CimServiceRequestTypeDictionary<CimObjectType> Map = 
            new CimServiceRequestTypeDictionary<CimObjectType>(
                new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.CreateCustomerPaymentProfile
                    , CimObjectType.PaymentProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.CreateCustomerProfile
                    , CimObjectType.CustomerProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.CreateCustomerProfileTransaction
                    , CimObjectType.TransactionRequest),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.CreateCustomerShippingAddress
                    , CimObjectType.CustomerAddress), 
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.DeleteCustomerPaymentProfile
                    , CimObjectType.PaymentProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.DeleteCustomerProfile
                    , CimObjectType.CustomerProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.DeleteCustomerShippingAddress
                    , CimObjectType.CustomerAddress),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.GetCustomerPaymentProfile
                    , CimObjectType.PaymentProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.GetCustomerProfile
                    , CimObjectType.CustomerProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.GetCustomerShippingAddress
                    , CimObjectType.CustomerAddress),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.UpdateCustomerPaymentProfile
                    , CimObjectType.PaymentProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.UpdateCustomerProfile
                    , CimObjectType.CustomerProfile),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.UpdateCustomerShippingAddress
                    , CimObjectType.CustomerAddress),
                                    new KeyValuePair<CimServiceRequestType, CimObjectType>(
                    CimServiceRequestType.ValidateCustomerPaymentProfile
                    , CimObjectType.PaymentProfile));

        /// <summary>
        /// For example, UpdateCustomerShippingAddress yields CustomerAddress and
        /// CreateCustomerProfileTransaction yields TransactionRequest, while a request type missing
        /// from Map yields Unknown.
        /// </summary>
        internal static CimObjectType GetObjectType(CimServiceRequestType requestType)
        {
            // This default is what callers get when the request type is absent from Map.
            CimObjectType objectType = CimObjectType.Unknown;
            // The key is checked first so that the indexer is read only for listed request types.
            if (Map.ContainsKey(requestType))
            {
                objectType = Map[requestType];
            }
            return objectType;
        }


    }
}
