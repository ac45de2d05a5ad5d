/*
 * Builds the request objects for the gateway and answers what those requests ask of their service.
 * CreateRequest maps each CimServiceRequestType to its request class. CreateRequestSubObject maps
 * a line item or an extended amount to an object that sits inside a parent request. Both methods
 * run Initialize on the new object unless told not to, and both throw CimLibInternalException for
 * a type they do not handle. Each request keeps this service, and CimRequestBase.SubmitToGateway
 * posts to its GatewayUrl, which starts at the test API address.
 */
using System;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// The gateway service: makes the request object for each request type, the request objects
    /// of line items and extended amounts, and gives the property constraints of each object type.
    /// </summary>
    internal class AuthorizeNetCimService : ICimService
    {
        /// <summary>
        /// Set once by the constructor and handed back unchanged by the CimLib property.
        /// </summary>
        private CimLibInternal cimLib;
        /// <summary>
        /// Starts at the test API address, so a service that is never reconfigured posts to the
        /// test gateway.
        /// </summary>
        private Uri gatewayUrl = new Uri(CimUris.TestApi);

        internal AuthorizeNetCimService(CimLibInternal cimLib)
        {
            this.cimLib = cimLib;
        }

        /// <summary>
        /// Same as the four-argument overload with autoInitialize true, so the returned request has
        /// already run Initialize.
        /// </summary>
        public ICimRequest CreateRequest(ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType)
        {
            return CreateRequest(parent, requestingObject, requestType, true);
        }

        public ICimRequest CreateRequest(ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType, bool autoInitialize)
        {
            CimRequestBase request;
            // Each listed type gets its own request class, built with this service, the parent,
            // the requesting object and the type. Any other value reaches default and throws
            // CimLibInternalException naming it, so a new request type needs a case here.
            switch (requestType)
            {
                case CimServiceRequestType.CreateCustomerProfile:
                    request = new CimCreateCustomerProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.GetCustomerProfile:
                    request = new CimGetCustomerProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.UpdateCustomerProfile:
                    request = new CimUpdateCustomerProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.DeleteCustomerProfile:
                    request = new CimDeleteCustomerProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.GetCustomerProfileIds:
                    request = new CimGetCustomerProfileIdsRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.CreateCustomerPaymentProfile:
                    request = new CimCreateCustomerPaymentProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.GetCustomerPaymentProfile:
                    request = new CimGetCustomerPaymentProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.UpdateCustomerPaymentProfile:
                    request = new CimUpdateCustomerPaymentProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.DeleteCustomerPaymentProfile:
                    request = new CimDeleteCustomerPaymentProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.ValidateCustomerPaymentProfile:
                    request = new CimValidateCustomerPaymentProfileRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.CreateCustomerShippingAddress:
                    request = new CimCreateCustomerShippingAddressRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.GetCustomerShippingAddress:
                    request = new CimGetCustomerShippingAddressRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.UpdateCustomerShippingAddress:
                    request = new CimUpdateCustomerShippingAddressRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.DeleteCustomerShippingAddress:
                    request = new CimDeleteCustomerShippingAddressRequest(this, parent, requestingObject, requestType);
                    break;
                case CimServiceRequestType.CreateCustomerProfileTransaction:
                    request = new CimCreateCustomerProfileTransactionRequest(this, parent, requestingObject, requestType);
                    break;
                default:
                    throw new CimLibInternalException(string.Format("No request for request type {0}.", requestType));
            }

            // With autoInitialize false, Initialize has not run on the returned request, so its
            // meta values and child requests are not cleared and the subclass has not set its
            // schema; the caller must call Initialize before setting values.
            if (autoInitialize)
            {
                request.Initialize();
            }
            return request;
        }

        /// <summary>
        /// Defaults autoInitialize to true, like the matching CreateRequest overload.
        /// </summary>
        public ICimRequest CreateRequestSubObject(ICimRequest parent, CimObjectType objectType)
        {
            return CreateRequestSubObject(parent, objectType, true);
        }

        public ICimRequest CreateRequestSubObject(ICimRequest parent, CimObjectType objectType, bool autoInitialize)
        {
            // Only line items and extended amounts can be nested. The parent is cast to
            // CimRequestBase, so a parent of any other ICimRequest type throws
            // InvalidCastException. The new object takes the parent's service, requesting object
            // and request type but keeps its own object type.
            CimRequestObjectBase request;
            switch (objectType)
            {
                case CimObjectType.OrderLineItem:
                    request = new CimOrderLineItemRequestObject((CimRequestBase)parent, objectType);
                    break;
                case CimObjectType.ExtendedAmount:
                    request = new CimExtendedAmountRequestObject((CimRequestBase)parent, objectType);
                    break;
                default:
                    throw new CimLibInternalException(string.Format("No request object for object type {0}.", objectType));
            }

            if (autoInitialize)
            {
                request.Initialize();
            }
            return request;
        }

        /// <summary>Never null: a type with no limits gets an empty table.</summary>
        public PropertyConstraints GetObjectTypeConstraints(CimObjectType objectType)
        {
            // Line items and extended amounts share the payment request's table with
            // TransactionRequest, so a limit on a nested object is looked up there. Any other type
            // gets a fresh empty PropertyConstraints on each call, so changes made to it are not
            // kept.
            switch (objectType)
            {
                case CimObjectType.CustomerProfile:
                    return CimPropertyConstraints.CustomerProfileConstraints;
                case CimObjectType.PaymentProfile:
                    return CimPropertyConstraints.PaymentProfileConstraints;
                case CimObjectType.CustomerAddress:
                    return CimPropertyConstraints.CustomerAddressConstraints;
                case CimObjectType.TransactionRequest:
                case CimObjectType.OrderLineItem:
                case CimObjectType.ExtendedAmount:
                    return CimPropertyConstraints.PaymentRequestConstraints;
                default:
                    return new PropertyConstraints();
            }
        }

        public CimLibInternal CimLib
        {
            get { return cimLib; }
        }

        /// <summary>
        /// The setter stores the value as given, with no check here; SubmitToGateway reads it at
        /// the time of each call.
        /// </summary>
        public Uri GatewayUrl
        {
            get { return gatewayUrl; }
            set { gatewayUrl = value; }
        }

        /// <summary>
        /// Each read builds a new Uri from CimUris.LiveApi; reading it does not change GatewayUrl.
        /// </summary>
        public Uri DefaultLiveGateway
        {
            get { return new Uri(CimUris.LiveApi); }
        }

        /// <summary>
        /// Builds a new Uri from the same constant that GatewayUrl starts with, so it equals the
        /// starting value but is a separate object.
        /// </summary>
        public Uri DefaultTestGateway
        {
            get { return new Uri(CimUris.TestApi); }
        }
    }
}
