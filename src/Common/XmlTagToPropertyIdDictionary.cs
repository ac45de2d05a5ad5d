/*
 * Dictionary type mapping XML tag strings to PropertyId values, seeded from pairs given at
 * construction.
 */
using System.Collections.Generic;

namespace BraneLia.CimLib.Common
{
    class XmlTagToPropertyIdDictionary : InitializableDictionary<string, PropertyId>
    {
        internal XmlTagToPropertyIdDictionary(params KeyValuePair<string, PropertyId>[] initialValues)
            : base(initialValues)
        {
        }
    }
}
