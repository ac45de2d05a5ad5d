using System.Collections.Generic;

namespace BraneLia.CimLib.Common
{
    /// <summary>
    /// A dictionary that is filled from a list of pairs when it is built, so the static lookup
    /// tables can be written as one expression.
    /// </summary>
    internal class InitializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        internal InitializableDictionary(params KeyValuePair<TKey, TValue>[] initialValues)
        {
            foreach (KeyValuePair<TKey, TValue> pair in initialValues)
            {
                Add(pair.Key, pair.Value);
            }
        }
    }

    /// <summary>
    /// A lookup table keyed by request type.
    /// </summary>
    internal class CimServiceRequestTypeDictionary<TValue> : InitializableDictionary<CimServiceRequestType, TValue>
    {
        internal CimServiceRequestTypeDictionary(params KeyValuePair<CimServiceRequestType, TValue>[] initialValues)
            : base(initialValues)
        {
        }
    }
}
