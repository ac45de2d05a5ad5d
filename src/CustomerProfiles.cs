/*
 * Presents the library's customer profiles as one collection readable by string key or by
 * position. Every operation is forwarded to a CustomerProfilesInternal bound to the CimLib's
 * internal object. Besides plain Add, it offers an overload that first sets the profile's
 * validation mode. AddNew hands three field values to the internal collection and returns its
 * string result. Non-generic IList members act only on CustomerProfile values, and positional
 * setters always throw.
 */
using System;
using System.Collections.Generic;
using BraneLia.CimLib.Internal;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib
{
	public class CustomerProfiles : CimLibObjectBase, IKeyedCollection<string, CustomerProfile>, IList<CustomerProfile>, ICollection<CustomerProfile>, IEnumerable<CustomerProfile>, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable
	{
		#region Wrapped

		private CustomerProfilesInternal typedWrapped;

		#endregion // Wrapped

		#region Constructor

		/// <summary>
		/// The CimLib is both library and parent for the base; it must be non-null since its
		/// Wrapped is read.
		/// </summary>
		internal CustomerProfiles(CimLib parent)
			: base(parent, parent, CimLibObjectType.CustomerProfiles)
		{
			typedWrapped = new CustomerProfilesInternal(this, parent.Wrapped);
			Internal = typedWrapped;
		}

		#endregion // Constructor


		#region Internal API

		internal CustomerProfilesInternal Wrapped
		{
			get
			{
				return typedWrapped;
			}
		}

		#endregion // Internal API

		#region IKeyedCollection<string,CustomerProfile> Members

		public CustomerProfile this[string key]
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

		public bool Remove(string key)
		{
			return Wrapped.Remove(key);
		}

		#endregion

		#region ICollection<CustomerProfile> Members

		public int Count
		{
			get { return Wrapped.Count; }
		}

		#endregion

		#region IList<CustomerProfile> Members

		public CustomerProfile this[int index]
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

		public void Add(CustomerProfile item)
		{
			Wrapped.Add(item);
		}
		
		/// <summary>
		/// The mode is written to the item's internal object before the add, so it is in place when
		/// the internal collection handles the item. A null item throws at that write, and nothing
		/// is added.
		/// </summary>
		public void Add(CustomerProfile item, ValidationMode validationMode)
		{
			item.Wrapped.ValidationMode = validationMode;
			Add(item);
		}

		/// <summary>
		/// Creates a profile with these values on the gateway and adds it; returns its id.
		/// </summary>
		public string AddNew(string merchantCustomerId, string description, string email)
		{
			return Wrapped.AddNew(merchantCustomerId, description, email);
		}

		public void Clear()
		{
			Wrapped.Clear();
		}

		public bool Contains(CustomerProfile item)
		{
			return Wrapped.Contains(item);
		}

		public void CopyTo(CustomerProfile[] array, int index)
		{
			Wrapped.CopyTo(array, index);
		}

		public IEnumerator<CustomerProfile> GetEnumerator()
		{
			return Wrapped.GetEnumerator();
		}

		public int IndexOf(CustomerProfile item)
		{
			return Wrapped.IndexOf(item);
		}

		public void Insert(int index, CustomerProfile item)
		{
			Wrapped.Insert(index, item);
		}

		public bool Remove(CustomerProfile item)
		{
			return Wrapped.Remove(item);
		}

		public void RemoveAt(int index)
		{
			Wrapped.RemoveAt(index);
		}

		#endregion

		#region ICollection<CustomerProfile> Members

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
		/// Reports the position as Count - 1 after adding: with an empty collection the first
		/// profile returns 0. Values that are null or not a CustomerProfile return -1 and add
		/// nothing.
		/// </summary>
		public int Add(object value)
		{
			int ret = -1;
			CustomerProfile custProfValue = value as CustomerProfile;
			if (null != custProfValue)
			{
				Wrapped.Add(custProfValue);
				ret = Count - 1;
			}
			return ret;
		}

		/// <summary>
		/// A non-profile value is reported as absent rather than raising an error.
		/// </summary>
		public bool Contains(object value)
		{
			bool ret = false;
			CustomerProfile custProfValue = value as CustomerProfile;
			if (null != custProfValue)
			{
				ret = Wrapped.Contains(custProfValue);
			}
			return ret;
		}

		public int IndexOf(object value)
		{
			int ret = -1;
			CustomerProfile custProfValue = value as CustomerProfile;
			if (null != custProfValue)
			{
				ret = Wrapped.IndexOf(custProfValue);
			}
			return ret;
		}

		public void Insert(int index, object value)
		{
			CustomerProfile custProfValue = value as CustomerProfile;
			if (null != custProfValue)
			{
				Wrapped.Insert(index, custProfValue);
			}
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Silently ignores values that are not a CustomerProfile; the item overload's bool result
		/// is discarded.
		/// </summary>
		public void Remove(object value)
		{
			CustomerProfile custProfValue = value as CustomerProfile;
			if (null != custProfValue)
			{
				Wrapped.Remove(custProfValue);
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
		/// Checks arguments before writing: null array, negative index, multidimensional or
		/// non-zero-based array, index at or past the end, then too little room. Example: an array
		/// of length 4 with index 2 accepts up to 2 profiles; 3 profiles throw.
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

			if (index >= array.Length)
			{
				throw new ArgumentException("Index for CopyTo must be less than length of target Array.");
			}

			if (Count > array.Length - index)
			{
				throw new ArgumentException("The number of elements in the collection is greater than the available space from index to the end of the destination Array.");
			}

			// A single trial write at index turns an incompatible element type into an
			// ArgumentException before the loop starts; the loop writes that slot again.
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
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns this collection, so locking on SyncRoot locks the collection object itself.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return this;
			}
		}
		#endregion
	}
}
