using System.Diagnostics.CodeAnalysis;

using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
  /// <summary>
  /// Represents detail objects provided to further describe the line items individually represented in a payment request' order.
  /// </summary>
  [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
  public class OrderLineItem : CimLibObjectBase
  {
    private OrderLineItemInternal typedWrapped;

    /// <summary>
    /// Default Constructor - not to be used
    /// </summary>
    private OrderLineItem()
    {
      // Blocks construction without a CimLib, which the internal object needs.
      throw new CimLibInvalidOperationException("Illeagal call of default constructor for OrderLineItem");
    }

    internal OrderLineItem(CimLib cimLib)
      : base(cimLib, null, CimLibObjectType.OrderLineItem)
    {
      typedWrapped = new OrderLineItemInternal(this, cimLib.Wrapped);
      // Internal must be assigned so that the base class works on this item's internal object.
      Internal = typedWrapped;
    }

    /// <summary>
    /// Gets or sets the partner-assigned item Id as a string.
    /// </summary>
    public string ID
    {
      get
      {
        return typedWrapped.ID;
      }

      set
      {
        typedWrapped.ID = value;
      }
    }

    /// <summary>
    /// Gets or sets the display name field as a string
    /// </summary>
    public string Name
    {
      get
      {
        return typedWrapped.Name;
      }

      set
      {
        typedWrapped.Name = value;
      }
    }

    /// <summary>
    /// Gets or sets the display description field as a string
    /// </summary>
    public string Description
    {
      get
      {
        return typedWrapped.Description;
      }

      set
      {
        typedWrapped.Description = value;
      }
    }

    /// <summary>
    /// Gets or sets the quantity of this item purchased
    /// </summary>
    public double Quantity
    {
      // Quantity is a double and may be fractional, whereas UnitPrice uses decimal.
      get
      {
        return typedWrapped.Quantity;
      }

      set
      {
        typedWrapped.Quantity = value;
      }
    }

    /// <summary>
    /// Gets or sets the unit price for this item
    /// </summary>
    public decimal UnitPrice
    {
      get
      {
        return typedWrapped.UnitPrice;
      }

      set
      {
        typedWrapped.UnitPrice = value;
      }
    }

    /// <summary>
    /// Gets or sets an indication of whether this item is taxable
    /// </summary>
    public bool IsTaxable
    {
      get
      {
        return typedWrapped.IsTaxable;
      }

      set
      {
        typedWrapped.IsTaxable = value;
      }
    }

    internal OrderLineItemInternal Wrapped
    {
      get
      {
        return typedWrapped;
      }
    }
  }
}
