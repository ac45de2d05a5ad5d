/*
 * Maps enum int values to their text for each PropertyId, with a reverse lookup from text back to
 * the int value that is built on first use.
 */
using System.Collections.Generic;

using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;


namespace BraneLia.CimLib.AuthorizeNet
{
    internal class TextEnumValues : Dictionary<string, int>
    {
    }

    internal class EnumTextValues : Dictionary<int, string>
    {
        private TextEnumValues reverseDictionary;

        internal EnumTextValues()
        {
            reverseDictionary = null;
        }

        /// <summary>
        /// Builds the text-to-int dictionary on the first call and reuses it afterwards, so entries
        /// added later are not seen. Text that is not present makes the indexer throw
        /// KeyNotFoundException, and two values sharing one text make Add throw.
        /// </summary>
        internal int ReverseLookup(string textValue)
        {
            if (reverseDictionary == null)
            {
                reverseDictionary = new TextEnumValues();
                foreach (KeyValuePair<int, string> pair in this)
                {
                    reverseDictionary.Add(pair.Value, pair.Key);
                }
            }
            return reverseDictionary[textValue];
        }
    }
    internal class EnumTextMaps : Dictionary<PropertyId, EnumTextValues>
    {
    }

}
