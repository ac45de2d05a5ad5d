/*
 * Translates between service request types and two attributes of each: the object type it acts on
 * and the operation verb. Three static tables hold this data. Two forward tables are keyed by
 * request type, and one reverse table is keyed by a (verb, object type) pair. The reverse table
 * holds exactly the combinations that the forward tables produce for the fifteen listed request
 * types, so GetServiceRequestType(GetServiceVerb(t), GetObjectType(t)) returns t for each of them.
 * All three lookup methods fall back to Unknown instead of throwing when a key is absent.
 */
using System;
using System.Collections.Generic;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// The static tables are built once, when the class is first used, and the lookup methods below
    /// only read them. A request type added to one forward table needs a matching entry in the
    /// other forward table and in the reverse table. Without all three entries, the round trip from
    /// request type to verb and object type and back returns Unknown.
    /// </summary>
    static class RequestTypeMapper
    {
        /// <summary>
        /// Map of CIMLib Object Types
        /// </summary>
        static internal readonly CimServiceRequestTypeDictionary<CimObjectType> RequestTypeToObjectTypeMap = new CimServiceRequestTypeDictionary<CimObjectType>(new KeyValuePair<CimServiceRequestType, CimObjectType>[]
        {
            #region [ Mapping of CimServiceRequestType >> CimObjectType ]

            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.Unknown, CimObjectType.Unknown),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.CreateCustomerPaymentProfile, CimObjectType.PaymentProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.CreateCustomerProfile, CimObjectType.CustomerProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.CreateCustomerProfileTransaction, CimObjectType.TransactionRequest),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.CreateCustomerShippingAddress, CimObjectType.CustomerAddress),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.DeleteCustomerPaymentProfile, CimObjectType.PaymentProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.DeleteCustomerProfile, CimObjectType.CustomerProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.DeleteCustomerShippingAddress, CimObjectType.CustomerAddress),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.GetCustomerPaymentProfile, CimObjectType.PaymentProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.GetCustomerProfile, CimObjectType.CustomerProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.GetCustomerShippingAddress, CimObjectType.CustomerAddress),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.UpdateCustomerPaymentProfile, CimObjectType.PaymentProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.UpdateCustomerProfile, CimObjectType.CustomerProfile),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.UpdateCustomerShippingAddress, CimObjectType.CustomerAddress),
            new KeyValuePair<CimServiceRequestType, CimObjectType>(CimServiceRequestType.ValidateCustomerPaymentProfile, CimObjectType.PaymentProfile)

            #endregion [ Mapping of CimServiceRequestType >> CimObjectType ]
        });

        /// <summary>
        /// Map of CIMLib Service Verbs
        /// </summary>
        static internal readonly CimServiceRequestTypeDictionary<CimServiceRequestVerb> RequestTypeToServiceVerbMap = new CimServiceRequestTypeDictionary<CimServiceRequestVerb>(new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>[]
        {
            #region [ Mapping of CimServiceRequestType >> CimServiceRequestVerb ]

            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.Unknown, CimServiceRequestVerb.Unknown),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.CreateCustomerPaymentProfile, CimServiceRequestVerb.Create),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.CreateCustomerProfile, CimServiceRequestVerb.Create),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.CreateCustomerProfileTransaction, CimServiceRequestVerb.Create),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.CreateCustomerShippingAddress, CimServiceRequestVerb.Create),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.DeleteCustomerPaymentProfile, CimServiceRequestVerb.Delete),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.DeleteCustomerProfile, CimServiceRequestVerb.Delete),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.DeleteCustomerShippingAddress, CimServiceRequestVerb.Delete),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.GetCustomerPaymentProfile, CimServiceRequestVerb.Get),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.GetCustomerProfile, CimServiceRequestVerb.Get),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.GetCustomerShippingAddress, CimServiceRequestVerb.Get),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.UpdateCustomerPaymentProfile, CimServiceRequestVerb.Update),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.UpdateCustomerProfile, CimServiceRequestVerb.Update),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.UpdateCustomerShippingAddress, CimServiceRequestVerb.Update),
            new KeyValuePair<CimServiceRequestType, CimServiceRequestVerb>(CimServiceRequestType.ValidateCustomerPaymentProfile, CimServiceRequestVerb.Validate)

            #endregion [ Mapping of CimServiceRequestType >> CimServiceRequestVerb ]
        });

        /// <summary>
        /// Map of (CIMLib Service Verbs and Object Types) to the CIMLib Request Type
        /// </summary>
        static internal ServiceVerbObjectTypePairToRequestTypeDictionary ServiceVerbObjectTypePairToRequestTypeMap = new ServiceVerbObjectTypePairToRequestTypeDictionary(new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>[]
        {
            #region [ Mapping of (CimServiceRequestVerb, CimObjectType) >> CimServiceRequestType ]

            // Create
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Unknown, CimObjectType.Unknown), CimServiceRequestType.Unknown),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Create, CimObjectType.CustomerAddress), CimServiceRequestType.CreateCustomerShippingAddress),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Create, CimObjectType.CustomerProfile), CimServiceRequestType.CreateCustomerProfile),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Create, CimObjectType.PaymentProfile), CimServiceRequestType.CreateCustomerPaymentProfile),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Create, CimObjectType.TransactionRequest), CimServiceRequestType.CreateCustomerProfileTransaction),

            // Delete
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb, CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb, CimObjectType>(CimServiceRequestVerb.Delete, CimObjectType.CustomerAddress), CimServiceRequestType.DeleteCustomerShippingAddress),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb, CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb, CimObjectType>(CimServiceRequestVerb.Delete, CimObjectType.CustomerProfile), CimServiceRequestType.DeleteCustomerProfile),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb, CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb, CimObjectType>(CimServiceRequestVerb.Delete, CimObjectType.PaymentProfile), CimServiceRequestType.DeleteCustomerPaymentProfile),

            // Get
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Get, CimObjectType.CustomerAddress), CimServiceRequestType.GetCustomerShippingAddress),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Get, CimObjectType.CustomerProfile), CimServiceRequestType.GetCustomerProfile),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Get, CimObjectType.PaymentProfile), CimServiceRequestType.GetCustomerPaymentProfile),

            // Update
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Update, CimObjectType.CustomerAddress), CimServiceRequestType.UpdateCustomerShippingAddress),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Update, CimObjectType.CustomerProfile), CimServiceRequestType.UpdateCustomerProfile),
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Update, CimObjectType.PaymentProfile), CimServiceRequestType.UpdateCustomerPaymentProfile),

            // Validate
            new KeyValuePair<KeyValuePair<CimServiceRequestVerb,CimObjectType>, CimServiceRequestType>(new KeyValuePair<CimServiceRequestVerb,CimObjectType>(CimServiceRequestVerb.Validate, CimObjectType.PaymentProfile), CimServiceRequestType.ValidateCustomerPaymentProfile)

            #endregion Mapping of (CimServiceRequestVerb, CimObjectType) >> CimServiceRequestType
        });

        #region Utility Methods

        /// <summary>
        /// Returns the object type associated with the CimServiceRequestType
        /// </summary>
        /// <param name="requestType"></param>
        /// <returns></returns>
        internal static CimObjectType GetObjectType(CimServiceRequestType requestType)
        {
            // Unknown is the default answer. A request type missing from the table, such as an
            // integer cast to the enum that names no member, yields Unknown rather than an
            // exception.
            CimObjectType objectType = CimObjectType.Unknown;

            // Checking first keeps the indexer from being reached with an absent key. The table is
            // many-to-one: the five payment profile requests (create, delete, get, update,
            // validate) all give PaymentProfile.
            if (RequestTypeToObjectTypeMap.ContainsKey(requestType))
            {
                // For example, DeleteCustomerShippingAddress reads CustomerAddress here.
                objectType = RequestTypeToObjectTypeMap[requestType];
            }

            // Callers cannot tell a request type mapped to Unknown from one absent from the table,
            // since both return Unknown.
            return objectType;
        }

        /// <summary>
        /// Returns the service verb associated with the CimServiceRequestType
        /// </summary>
        /// <param name="requestType"></param>
        /// <returns></returns>
        internal static CimServiceRequestVerb GetServiceVerb(CimServiceRequestType requestType)
        {
            // Uses the same default-to-Unknown pattern as GetObjectType, applied to the verb
            // table.
            CimServiceRequestVerb serviceVerb = CimServiceRequestVerb.Unknown;

            // The verb table is many-to-one as well. CreateCustomerProfileTransaction and the
            // three other Create requests all give Create, and ValidateCustomerPaymentProfile is
            // the only request that gives Validate.
            if (RequestTypeToServiceVerbMap.ContainsKey(requestType))
            {
                // For example, UpdateCustomerProfile reads Update here.
                serviceVerb = RequestTypeToServiceVerbMap[requestType];
            }

            // Code that needs both the verb and the object type of a request must call this method
            // and GetObjectType, since neither table gives both.
            return serviceVerb;
        }

        /// <summary>
        /// Returns the Request Type corresponding to the given Service Verb and Object Type
        /// </summary>
        /// <param name="serviceVerb"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        internal static CimServiceRequestType GetServiceRequestType(CimServiceRequestVerb serviceVerb, CimObjectType objectType)
        {
            // Any pair not listed in the reverse table falls through to Unknown. Examples are
            // (Validate, CustomerProfile) and (Get, TransactionRequest), because the table pairs
            // Validate only with PaymentProfile and TransactionRequest only with Create.
            CimServiceRequestType requestType = CimServiceRequestType.Unknown;

            // Verb and object type are packed into one pair because the reverse table is keyed on
            // the combination. Neither value alone decides the request type: Create alone maps to
            // four different requests, and PaymentProfile to five.
            KeyValuePair<CimServiceRequestVerb, CimObjectType> serviceKeyValuePair = new KeyValuePair<CimServiceRequestVerb, CimObjectType>(serviceVerb, objectType);

            // Tracing (Create, TransactionRequest): the pair is found and
            // CreateCustomerProfileTransaction is returned. (Unknown, Unknown) is also a listed
            // key and gives Unknown explicitly rather than through the default.
            if (ServiceVerbObjectTypePairToRequestTypeMap.ContainsKey(serviceKeyValuePair))
            {
                requestType = ServiceVerbObjectTypePairToRequestTypeMap[serviceKeyValuePair];
            }

            return requestType;
        }

        #endregion Utility Methods

        #region Custom Dictionaries

        /// <summary>
        /// A named subclass lets the reverse table's field and constructor refer to one type
        /// instead of repeating the nested generic pair type. It adds no members of its own.
        /// </summary>
        internal class ServiceVerbObjectTypePairToRequestTypeDictionary : InitializableDictionary<KeyValuePair<CimServiceRequestVerb, CimObjectType>, CimServiceRequestType>
        {
            /// <summary>
            /// Hands the pair array unchanged to the base constructor. The entries are the ones
            /// listed in ServiceVerbObjectTypePairToRequestTypeMap above.
            /// </summary>
            internal ServiceVerbObjectTypePairToRequestTypeDictionary(KeyValuePair<KeyValuePair<CimServiceRequestVerb, CimObjectType>, CimServiceRequestType>[] initialValues)
                : base(initialValues)
            {
            }
        }

        #endregion Custom Dictionaries
    }
}
