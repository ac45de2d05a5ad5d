/*
 * Holds one order line item's ID, name, description, quantity, unit price and taxable flag as
 * stored properties, with each setter marking the item dirty. TextValue renders the current values
 * as a lineItems XML fragment. SetObjectRequestProperties adds a dependent sub-request to a parent
 * request only when something has changed.
 */
using System.Text;
using System.Security;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;


namespace BraneLia.CimLib.Internal
{
    internal class OrderLineItemInternal : CimPropertiesObjectBase<OrderLineItem>
    {
        #region Construction
        /// <summary>
        /// Created with no parent object; the item reaches a request only when
        /// SetObjectRequestProperties is called with one.
        /// </summary>
        internal OrderLineItemInternal(OrderLineItem wrapper, CimLibInternal cimLib)
            : base(wrapper, CimLibObjectType.OrderLineItem, cimLib, null, CimObjectType.OrderLineItem)
        {
        }
        #endregion
        #region Public Properties
        public string ID
        {
            // Unset text properties read as empty strings, unset numbers as zero, and an unset
            // taxable flag as false.
            get { return GetValue(PropertyId.OrderLineItem_ID, string.Empty); }
            set
            {
                SetValue(PropertyId.OrderLineItem_ID, value);
                IsDirty = true;
            }
        }

        public string Name
        {
            get { return GetValue(PropertyId.OrderLineItem_Name, string.Empty); }
            set
            {
                SetValue(PropertyId.OrderLineItem_Name, value);
                IsDirty = true;
            }
        }

        public string Description
        {
            get { return GetValue(PropertyId.OrderLineItem_Description, string.Empty); }
            set
            {
                SetValue(PropertyId.OrderLineItem_Description, value);
                IsDirty = true;
            }
        }

        public double Quantity
        {
            get { return GetValue(PropertyId.OrderLineItem_Quantity, 0.0); }
            set
            {
                SetValue(PropertyId.OrderLineItem_Quantity, value);
                IsDirty = true;
            }
        }

        public decimal UnitPrice
        {
            get { return GetValue(PropertyId.OrderLineItem_UnitPrice, 0.0m); }
            set
            {
                SetValue(PropertyId.OrderLineItem_UnitPrice, value);
                IsDirty = true;
            }
        }

        public bool IsTaxable
        {
            get { return GetValue(PropertyId.OrderLineItem_IsTaxable, false); }
            set
            {
                SetValue(PropertyId.OrderLineItem_IsTaxable, value);
                IsDirty = true;
            }
        }
        #endregion
        #region Internal Properties
        /// <summary>
        /// Builds the fragment through the property getters, so unset values appear as their
        /// defaults. For example, quantity 2, unit price 9.5 and taxable true give
        /// &lt;quantity&gt;2.00&lt;/quantity&gt;&lt;unitPrice&gt;9.50&lt;/unitPrice&gt;&lt;taxable&gt;True&lt;/taxable&gt;
        /// where the period is the decimal separator.
        /// </summary>
        internal string TextValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<lineItems>");
                // SecurityElement.Escape replaces <, >, &, quote and apostrophe with XML entities,
                // so free text cannot break the element structure.
                sb.AppendFormat("<itemId>{0}</itemId>", SecurityElement.Escape(ID));
                sb.AppendFormat("<name>{0}</name>", SecurityElement.Escape(Name));
                sb.AppendFormat("<description>{0}</description>", SecurityElement.Escape(Description));
                sb.AppendFormat("<quantity>{0}</quantity>", Quantity.ToString("F2"));
                sb.AppendFormat("<unitPrice>{0}</unitPrice>", UnitPrice.ToString("F2"));
                // A bool formats as True or False, with a capital first letter.
                sb.AppendFormat("<taxable>{0}</taxable>", IsTaxable);
                sb.Append("</lineItems>");

                return sb.ToString();
            }
        }
        #endregion

        #region Internal Methods
        internal override void SetObjectRequestProperties(ICimRequest request)
        {
            // An unchanged item adds no sub-request to the parent.
            if(IsDirty)
            {
                ICimRequest lineItemRequest = ServiceProviderFactory.GetService(CimLibInternal).CreateRequestSubObject(request, CimObjectType.OrderLineItem);

                SetRequestProperties(lineItemRequest);

                // The sub-request is registered in the parent request's dependent requests under
                // the OrderLineItem key.
                request.DependentRequests.Add(CimObjectType.OrderLineItem, lineItemRequest);                
            }
        }

        /// <summary>
        /// Resets all stored properties and the user data to their defaults.
        /// </summary>
        internal void Clear()
        {
            base.ClearProperties();
            userData = Defaults.UserData;
        }
        #endregion
    }
}
