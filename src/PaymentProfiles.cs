/*
 * Exposes a customer profile's payment profiles as a keyed, indexable list in which nearly every
 * member forwards to one PaymentProfilesInternal built in the constructor from the parent's
 * wrapped profile. Lookups by string id and by position, plus typed add, insert and remove, go
 * straight to that internal collection, so the rules on missing keys, duplicates and ordering are
 * the internal collection's rules. The object-typed IList overloads filter out anything that is
 * not a PaymentProfile and then call the typed path. Replacing an item through either indexer
 * throws; items enter only through Add or Insert.
 */
using System;
using System.Collections.Generic;

using BraneLia.CimLib.AuthorizeNet;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
    /// <summary>
    /// Represents your collection of <see cref="PaymentProfile"/>s, accessibly through indexes and string values.
    /// </summary>
    /// <remarks>
    /// <para>
    /// You can either get an individual <see cref="PaymentProfile"/>
    /// (assuming you know the id string) directly through the [string key] indexer, or by
    /// enumerating through the collection.
    /// </para>
    /// <para>
    /// Use the set of Add() overloads to add a payment profile.
    /// </para>
    /// </remarks>
    /// <example>
    /// <code title="Example of using a specific payment profile:" lang="Cs">
    /// string myPaymentProfileId = "123456789";
    /// PaymentProfile pp = customerProfile.PaymentProfiles[myPaymentProfileId];
    /// Console.WriteLine( "Expiration date of '" + myPaymentProfileId + "' is " + pp.CreditCardExpiration.ToString() );
    /// </code>
    /// </example>
    public class PaymentProfiles
        : CimLibObjectBase
        , Interfaces.IKeyedCollection<string, PaymentProfile>
    {
        #region Internal Constructors

        /// <summary>
        /// The parent must be non-null, since its CimLib and Wrapped are read before anything else;
        /// the internal collection is tied to the parent's internal profile.
        /// </summary>
        internal PaymentProfiles(CustomerProfile parent)
            : base(parent.CimLib, parent, CimLibObjectType.PaymentProfiles)
        {
            typedWrapped = new PaymentProfilesInternal(this, parent.Wrapped);
            // Registering the same object as the base Internal keeps base-class behavior and this
            // wrapper working on one shared state.
            this.Internal = typedWrapped;
        }

        #endregion Internal Constructors

        #region Internal Properties

        internal PaymentProfilesInternal Wrapped {
            get {
                return typedWrapped;
            }
        }

        #endregion Internal Properties

        #region Public Methods

        public PaymentProfile this[string key]
        {
            get {
                return Wrapped[key];
            }
        }

        public bool Contains(string key)
        {
            return Wrapped.Contains(key);
        }

        public IEqualityComparer<string> Comparer {
            get {
                return Wrapped.Comparer;
            }
        }

        public bool Remove(string key)
        {
            return Wrapped.Remove(key);
        }

        public int Count {
            get {
                return Wrapped.Count;
            }
        }

        /// <summary>
        /// The getter returns the internal item at that position; the setter always throws, so
        /// positions change only through Add, Insert or Remove.
        /// </summary>
        public PaymentProfile this[int index]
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

        public void Add(PaymentProfile item)
        {
            Wrapped.Add(item);
        }

        public void Clear()
        {
            Wrapped.Clear();
        }

        public bool Contains(PaymentProfile item)
        {
            return Wrapped.Contains(item);
        }

        public void CopyTo(PaymentProfile[] array, int index)
        {
            Wrapped.CopyTo(array, index);
        }

        public IEnumerator<PaymentProfile> GetEnumerator()
        {
            return Wrapped.GetEnumerator();
        }

        public int IndexOf(PaymentProfile item)
        {
            return Wrapped.IndexOf(item);
        }

        public void Insert(int index, PaymentProfile item)
        {
            Wrapped.Insert(index, item);
        }

        public bool Remove(PaymentProfile item)
        {
            return Wrapped.Remove(item);
        }

        public void RemoveAt(int index)
        {
            Wrapped.RemoveAt(index);
        }

        /// <summary>
        /// Reports false even though indexer assignment throws, because adding and removing remain
        /// allowed.
        /// </summary>
        public bool IsReadOnly {
            get {
                return false;
            }
        }

        #endregion Public Methods

        #region Private Fields, IList, ICollection

        /// <summary>
        /// Assigned once in the constructor and read through Wrapped by every member.
        /// </summary>
        private PaymentProfilesInternal typedWrapped;

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Wrapped.GetEnumerator();
        }

        /// <summary>
        /// A null or non-PaymentProfile value adds nothing and returns -1. Otherwise Count - 1 is
        /// returned as the new position, which matches where the item sits when the internal Add
        /// appends it; with two profiles already held, adding a third returns 2.
        /// </summary>
        public int Add(object value)
        {
            int toReturn = -1;
            PaymentProfile paymentProfile = value as PaymentProfile;
            if (paymentProfile != null)
            {
                Wrapped.Add(paymentProfile);
                toReturn = Count - 1;
            }
            return toReturn;
        }

        /// <summary>
        /// Values of any other type answer false without consulting the internal collection.
        /// </summary>
        public bool Contains(object value)
        {
            bool toReturn = false;
            PaymentProfile paymentProfile = value as PaymentProfile;
            if (paymentProfile != null)
            {
                toReturn = Wrapped.Contains(paymentProfile);
            }
            return toReturn;
        }

        public int IndexOf(object value)
        {
            int toReturn = -1;
            PaymentProfile paymentProfile = value as PaymentProfile;
            if (paymentProfile != null)
            {
                toReturn = Wrapped.IndexOf(paymentProfile);
            }
            return toReturn;
        }

        /// <summary>
        /// Values of other types are ignored silently rather than rejected.
        /// </summary>
        public void Insert(int index, object value)
        {
            PaymentProfile paymentProfile = value as PaymentProfile;
            if (paymentProfile != null)
            {
                Wrapped.Insert(index, paymentProfile);
            }
        }

        public bool IsFixedSize {
            get {
                return false;
            }
        }

        public void Remove(object value)
        {
            PaymentProfile paymentProfile = value as PaymentProfile;
            if (paymentProfile != null)
            {
                Wrapped.Remove(paymentProfile);
            }
        }

        /// <summary>
        /// Reads route through the typed indexer, so both paths return the same item.
        /// </summary>
        Object System.Collections.IList.this[int index]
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
        /// Checks run in this order before any write. With Count 3 and an array of length 5, index
        /// 2 passes because 3 is not greater than 5 - 2, while index 3 throws. An array of length 0
        /// fails the index check for any index, even when the collection is empty.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException();
            }
            if (0 > index)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (array.Rank > 1)
            {
                throw new ArgumentException("Cannot copy to multidimensional Array.");
            }
            if (array.GetLowerBound(0) != 0)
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
            // Writing the first element on its own turns a type mismatch into an ArgumentException
            // with a clear message; the loop below then writes that position again.
            if (array.Length > 0 && Count > 0)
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
            // Element i lands at index + i; a cast failure on a later element is not rewrapped.
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        public bool IsSynchronized {
            get {
                return false;
            }
        }

        /// <summary>
        /// Returns the collection itself, so callers locking on SyncRoot lock this instance.
        /// </summary>
        public object SyncRoot {
            get {
                return this;
            }
        }

        #endregion Private Fields, IList, ICollection
    }
}
