using System.Collections.Generic;

namespace BraneLia.CimLib.Interfaces
{
    /// <summary>A list whose items can also be reached by their key.</summary>
    public interface IKeyedCollection<TKey, TValue> : IList<TValue>, System.Collections.IList
    {
        /// <summary>Gets the item with the given key.</summary>
        TValue this[TKey key] { get; }

        /// <summary>True when an item has the given key.</summary>
        bool Contains(TKey key);

        /// <summary>Compares the keys.</summary>
        IEqualityComparer<TKey> Comparer { get; }

        /// <summary>Removes the item with the given key; false when there is none.</summary>
        bool Remove(TKey key);
    }
}
