/*
 * Exposes an order's line items as an editable IList of OrderLineItem by forwarding every call to
 * an internal list, typedWrapped, built in the constructor. Add, Insert and the indexer setter
 * first point the item's internal Parent at that internal list. Remove and RemoveAt set it back to
 * null before removing the item. TotalAmount and the field-based Add overload are answered by the
 * internal list.
 */
using System;
using System.Collections.Generic;

namespace BraneLia.CimLib {
public class OrderLineItems : CimLibObjectBase, IList<OrderLineItem> {
    private BraneLia.CimLib.Internal.OrderLineItemsInternal typedWrapped;
    private OrderLineItems() {}
    public OrderLineItems(CimLib cimLib): this(cimLib, null) {}
    public OrderLineItems(CimLib cimLib, PaymentRequest parent): base(cimLib, parent, CimLibObjectType.OrderLineItems) {
      // A null parent passes null instead of parent.Wrapped; storing the same object in Internal
      // lets the base class work on the list this wrapper forwards to.
      typedWrapped = new BraneLia.CimLib.Internal.OrderLineItemsInternal(this, cimLib.Wrapped, parent == null ? null : parent.Wrapped);
      this.Internal = typedWrapped;
    }
    public Decimal TotalAmount { get { return typedWrapped.TotalAmount; } }
    public OrderLineItem Add(string id,
                    string name,
                    string description,
                    double quantity,
                    decimal unitPrice,
                    bool isTaxable) { return typedWrapped.Add(id, name, description, quantity, unitPrice, isTaxable); }

    internal BraneLia.CimLib.Internal.OrderLineItemsInternal Wrapped {
      get{return typedWrapped;}
    }
    #region IList<OrderLineItem> Members

    public int IndexOf(OrderLineItem item) { return typedWrapped.IndexOf(item); }
    /// <summary>
    /// A null item throws NullReferenceException here, before the internal list is touched.
    /// </summary>
    public void Insert(int index, OrderLineItem item) { item.Wrapped.Parent = Wrapped; typedWrapped.Insert(index, item); }
    public void RemoveAt(int index) {
      // The item is read before removal so its parent link can still be cleared; the null check
      // skips null entries.
      OrderLineItem item = typedWrapped[index];
      if (item != null) {
        item.Wrapped.Parent = null;
      }
      typedWrapped.RemoveAt(index);
    }

    public OrderLineItem this[int index] {
      get {
        return typedWrapped[index];
      }
      set {
        value.Wrapped.Parent = Wrapped;
        typedWrapped[index] = value;
      }
    }

    #endregion

    #region ICollection<OrderLineItem> Members

    public void Add(OrderLineItem item) { item.Wrapped.Parent = Wrapped; typedWrapped.Add(item); }
    public void Clear() { typedWrapped.Clear(); }
    public bool Contains(OrderLineItem item) { return typedWrapped.Contains(item); }
    public void CopyTo(OrderLineItem[] array, int arrayIndex) { typedWrapped.CopyTo(array, arrayIndex); }

    public int Count {
      get { return typedWrapped.Count; }
    }

    public bool IsReadOnly {
      get { return false; }
    }

    /// <summary>
    /// An item that is not in this list keeps its parent and is passed on unchanged to the
    /// internal Remove.
    /// </summary>
    public bool Remove(OrderLineItem item) {
      if (typedWrapped.Contains(item)) {
        item.Wrapped.Parent = null;
      }
      return typedWrapped.Remove(item);
    }

    #endregion

    #region IEnumerable<OrderLineItem> Members

    public IEnumerator<OrderLineItem> GetEnumerator() { return typedWrapped.GetEnumerator(); }
    
    #endregion
    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return typedWrapped.GetEnumerator(); }

    #endregion
}

}
