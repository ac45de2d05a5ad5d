/*
 * Factory contract for requests: it creates top-level requests for a requesting object and
 * sub-object requests under a parent request, reports per-type property constraints, and holds the
 * gateway address.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

using BraneLia.CimLib.Internal;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.Interfaces
{
    internal interface ICimService
    {
        ICimRequest CreateRequest(ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType);
        ICimRequest CreateRequest(ICimRequest parent, CimLibObjectBase requestingObject, CimServiceRequestType requestType, bool autoInitialize);
        ICimRequest CreateRequestSubObject(ICimRequest parent, CimObjectType objectType);
        ICimRequest CreateRequestSubObject(ICimRequest parent, CimObjectType objectType, bool autoInitialize);
        PropertyConstraints GetObjectTypeConstraints(CimObjectType objectType);
        CimLibInternal CimLib { get; }
        /// <summary>
        /// GatewayUrl is read-write, while the live and test default addresses are read-only.
        /// </summary>
        Uri GatewayUrl { get; set; }
        Uri DefaultLiveGateway { get; }
        Uri DefaultTestGateway { get; }
    }
}
