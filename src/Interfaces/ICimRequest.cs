/*
 * Describes a gateway request that is filled in by setting properties and meta values, then
 * submitted through a CimLib to yield an IGatewayResponse.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

using BraneLia.CimLib.Internal;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.Interfaces
{
    internal interface ICimRequest
    {
        void Initialize();
        void Clear();
        void SetProperty(PropertyId propertyId, object value);
        void SetMetaValue(MetaValueId valueId, object value);
        IGatewayResponse SubmitToGateway(CimLib cimLib);
        CimLibObjectBase RequestingObject { get; }
        CimServiceRequestType RequestType { get; }
        CimObjectType ObjectType { get; }
        /// <summary>
        /// A request can link to a parent request and hold dependent requests.
        /// </summary>
        ICimRequest ParentRequest { get; }
        DependentRequests DependentRequests { get; }
        string RequestText { get; }
    }
}
