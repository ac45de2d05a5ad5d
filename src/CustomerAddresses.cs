/*
 * Presents a customer profile's addresses as one collection that can be read by string key or by
 * position. Every operation is forwarded to a CustomerAddressesInternal bound to the parent
 * profile's internal object. The generic members pass straight through. The non-generic IList
 * members accept object and act only when it is a CustomerAddress; otherwise they return -1 or
 * false, or do nothing. Positional setters always throw, so items enter only through Add or
 * Insert.
 */
using System;
using System.Collections.Generic;
using BraneLia.CimLib.Internal;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib
{
	public class CustomerAddresses : CimLibObjectBase, IKeyedCollection<string, CustomerAddress>, IList<CustomerAddress>, ICollection<CustomerAddress>, IEnumerable<CustomerAddress>, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
	{
		#region Wrapped

		private CustomerAddressesInternal typedWrapped;

		#endregion // Wrapped

		#region Constructors

		/// <summary>
		/// No CimLib is passed to the base. parent must be non-null because its Wrapped is read to
		/// bind the internal collection.
		/// </summary>
		internal CustomerAddresses(CustomerProfile parent)
			: base(null, parent, CimLibObjectType.CustomerAddresses)
		{
			typedWrapped = new CustomerAddressesInternal(this, parent.Wrapped);
			Internal = typedWrapped;
		}

		#endregion // Constructors

		#region Internal API

		internal CustomerAddressesInternal Wrapped
		{
			get
			{
				return typedWrapped;
			}
		}

		#endregion // Internal API

		#region IKeyedCollection<string,CustomerAddress> Members

		public CustomerAddress this[string key]
		{
			get 
			{
				return Wrapped[key];
			}
		}

		public bool Contains(string key)
		{
			return Wrapped.Contains(key);
		}

		public IEqualityComparer<string> Comparer
		{
			get { return Wrapped.Comparer; }
		}

		/// <summary>
		/// Removes by string key; the object overload of Remove below forwards to the item overload
		/// instead.
		/// </summary>
		public bool Remove(string key)
		{
			return Wrapped.Remove(key);
		}

		#endregion

		#region ICollection<CustomerAddress> Members

		public int Count
		{
			get { return Wrapped.Count; }
		}

		#endregion
		
		#region IList<CustomerAddress> Members

		public CustomerAddress this[int index]
		{
			get
			{
				return Wrapped[index];
			}
			set
			{
				throw new NotSupportedException("set indexer not supported.  Use Add().");
			}
		}

		public void Add(CustomerAddress item)
		{
			Wrapped.Add(item);
		}

		public void Clear()
		{
			Wrapped.Clear();
		}

		public bool Contains(CustomerAddress item)
		{
			return Wrapped.Contains(item);
		}

		public void CopyTo(CustomerAddress[] array, int index)
		{
			Wrapped.CopyTo(array, index);
		}

		public IEnumerator<CustomerAddress> GetEnumerator()
		{
			return Wrapped.GetEnumerator();
		}

		public int IndexOf(CustomerAddress item)
		{
			return Wrapped.IndexOf(item);
		}

		public void Insert(int index, CustomerAddress item)
		{
			Wrapped.Insert(index, item);
		}

		public bool Remove(CustomerAddress item)
		{
			return Wrapped.Remove(item);
		}

		public void RemoveAt(int index)
		{
			Wrapped.RemoveAt(index);
		}

		#endregion

		#region ICollection<CustomerAddress> Members

		public bool IsReadOnly
		{
			get { return false; }
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return Wrapped.GetEnumerator();
		}

		#endregion

		#region IList Members

		/// <summary>
		/// Returns the new item's position as Count - 1 after the add, e.g. 2 when two addresses
		/// were already present. A null or non-address value adds nothing and returns -1.
		/// </summary>
		public int Add(object value)
		{
			int ret = -1;
			CustomerAddress custAddrValue = value as CustomerAddress;
			if (null != custAddrValue)
			{
				Wrapped.Add(custAddrValue);
				ret = Count - 1;
			}
			return ret;
		}

		public bool Contains(object value)
		{
			bool ret = false;
			CustomerAddress custAddrValue = value as CustomerAddress;
			if (null != custAddrValue)
			{
				ret = Wrapped.Contains(custAddrValue);
			}
			return ret;
		}

		public int IndexOf(object value)
		{
			int ret = -1;
			CustomerAddress custAddrValue = value as CustomerAddress;
			if (null != custAddrValue)
			{
				ret = Wrapped.IndexOf(custAddrValue);
			}
			return ret;
		}

		/// <summary>
		/// A null or non-address value is dropped silently, leaving the list unchanged.
		/// </summary>
		public void Insert(int index, object value)
		{
			CustomerAddress custAddrValue = value as CustomerAddress;
			if (null != custAddrValue)
			{
				Wrapped.Insert(index, custAddrValue);
			}
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public void Remove(object value)
		{
			CustomerAddress custAddrValue = value as CustomerAddress;
			if (null != custAddrValue)
			{
				Wrapped.Remove(custAddrValue);
			}
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				throw new NotSupportedException("set indexer not supported.  Use Add().");
			}
		}

		/// <summary>
		/// Validates in this order: null array, negative index, rank, lower bound, index within
		/// length, room for all items. It then probes one write before copying.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			if (null == array)
			{
				throw new ArgumentNullException();
			}

			if (0 > index)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (1 < array.Rank)
			{
				throw new ArgumentException("Cannot copy to multidimensional Array.");
			}

			if (0 != array.GetLowerBound(0))
			{
				throw new ArgumentException("Cannot copy to Array that does not have zero-based indexing.");
			}

			// This check runs even for an empty collection, so copying zero items into an empty
			// array, or at an index equal to the length, throws.
			if (index >= array.Length)
			{
				throw new ArgumentException("Index for CopyTo must be less than length of target Array.");
			}

			// Space check: with a 5-slot array, index 3 leaves 2 slots, so a collection of 3
			// throws here.
			if (Count > array.Length - index)
			{
				throw new ArgumentException("The number of elements in the collection is greater than the available space from index to the end of the destination Array.");
			}

			// Writing the first item once turns a type mismatch into an ArgumentException before
			// the loop, which then rewrites that slot with the same value.
			if (null != array && 0 != array.Length && 0 != Count)
			{
				try
				{
					array.SetValue(this[0], index);
				}
				catch
				{
					throw new ArgumentException("The type of the source collect cannot be cast automatically to the type of the destination array.");
				}
			}

			for (int i = 0; i < Count; ++i)
			{
				array.SetValue(this[i], index + i);
			}
		}
		#endregion

		#region ICollection Members
		public bool IsSynchronized
		{
			get { return false; }
		}
		/// <summary>
		/// The collection itself is the lock object for callers that synchronize on SyncRoot.
		/// </summary>
		public object SyncRoot
		{
			get { return this; }
		}
		#endregion
	}
}
