using System.Collections.Generic;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.AuthorizeNet
{
    /// <summary>
    /// A part of a request that is not sent on its own, such as a line item or an extended amount:
    /// its parent request writes its content.
    /// </summary>
    internal abstract class CimRequestObjectBase : CimRequestBase
    {
        internal CimRequestObjectBase(CimRequestBase parent, CimObjectType objectType)
            : base(parent.Service, parent, parent.RequestingObject, parent.RequestType)
        {
            ObjectType = objectType;
        }

        internal Dictionary<MetaValueId, object> MetaValues
        {
            get { return metaValues; }
        }
    }
}
