/*
 * Holds a payment order's line items as a list. It totals them, copies them into another
 * collection, and writes each item's fields into an outgoing request. Each instance is paired with
 * the public OrderLineItems wrapper passed to its constructor. The CimLib wrapper is taken from
 * cimLibInternal once, at construction, and every item created through Add receives it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BraneLia.CimLib;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
    /// <summary>
    /// OrderLineItems Object
    /// Internal Implementation
    /// </summary>
    internal class OrderLineItemsInternal : List<OrderLineItem>, ICimLibObjectInternal
    {

        private ICimLibObjectInternal parent = null;
        private object userData = null;
        private CimLib cimLib;
        private CimLibInternal cimLibInternal;

        private CimLibObjectBase wrapper;

        #region Constructors && Destructors
        private OrderLineItemsInternal() { }
        public OrderLineItemsInternal(OrderLineItems wrapper, CimLibInternal cimLibInternal)
            : this(wrapper, cimLibInternal, null) { }
        public OrderLineItemsInternal(OrderLineItems wrapper, CimLibInternal cimLibInternal, PaymentRequestInternal parent)
        {
            this.wrapper = wrapper;
            this.cimLibInternal = cimLibInternal;
            // cimLibInternal must not be null here; the stored result of Wrapper<CimLib> is shared
            // by every item this list creates.
            this.cimLib = cimLibInternal.Wrapper<CimLib>();
            this.parent = parent;
        }
        #endregion Constructors && Destructors

        #region Public Properties

        public ICimLibObjectInternal Parent { get { return parent; } }

        public CimLib CimLibPublic
        {
            get { return cimLib; }
        }

        public CimLibInternal CimLibInternal
        {
            get { return cimLibInternal; }
        }

        public object UserData
        {
            get { return userData; }
            set { userData = value; }
        }

        public CimLibObjectType LibObjectType { get { return CimLibObjectType.OrderLineItems; } }

        public T Wrapper<T>() where T : CimLibObjectBase
        {
            return this.wrapper as T;
        }

        public decimal TotalAmount
        {
            get
            {
                decimal totalAmount = 0.0M;
                foreach (OrderLineItem i in this)
                {
                    // Quantity is a double cast to decimal before multiplying; for example, 2.5
                    // units at 4.00 add 10.00. IsTaxable plays no part in the total, and an empty
                    // list yields 0.
                    totalAmount = totalAmount + (((decimal)i.Quantity) * i.UnitPrice);
                }
                return totalAmount;
            }
        }
        #endregion Public Properties

        #region Public Methods
        [ComVisible(false)]
        public OrderLineItem Add(string id, string name, string description, double quantity, decimal unitPrice, bool isTaxable)
        {
            OrderLineItem i = new OrderLineItem(this.cimLib);
            i.ID = id;
            i.Name = name;
            i.Description = description;
            i.Quantity = quantity;
            i.UnitPrice = unitPrice;
            i.IsTaxable = isTaxable;
            // Items built here point back to this list as their parent.
            i.Wrapped.Parent = this;
            // This resolves to the base List<OrderLineItem>.Add overload, not to this method,
            // because the argument is a single OrderLineItem.
            this.Add(i);
            return i;
        }

        internal void CopyTo(OrderLineItems target)
        {
            // Clearing first makes the copy replace the target's contents instead of appending to
            // them.
            target.Clear();

            foreach (var i in this)
            {
                target.Add(i.ID, i.Name, i.Description, i.Quantity, i.UnitPrice, i.IsTaxable);
            }

        }
        #endregion Public Methods

        #region Internal Methods

        internal virtual void SetRequestProperties(ICimRequest request)
        {
            foreach (var li in this)
            {
                // Each item adds its own line item request, in list order.
                li.Wrapped.SetObjectRequestProperties(request);
            }
        }

        #endregion Internal Methods
    }
}
