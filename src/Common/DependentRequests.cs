using System.Collections.Generic;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// The child requests of a request, by object type. A profile has several payment profiles
    /// and addresses, so one key holds a list of requests, in the order they were added.
    /// </summary>
    internal class DependentRequests : Dictionary<CimObjectType, List<ICimRequest>>
    {
        internal void Add(CimObjectType objectType, ICimRequest request)
        {
            if (!ContainsKey(objectType))
            {
                Add(objectType, new List<ICimRequest>());
            }
            this[objectType].Add(request);
        }
    }
}
