/*
 * Holds one named, described amount of a fixed kind for a payment request and turns it into a
 * request sub-object. Each property setter stores its value and marks the object dirty.
 * SetObjectRequestProperties then emits a sub-request only when something changed, tagging it with
 * the kind given at construction.
 */
using System;
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
    internal class ExtendedAmountInternal : CimPropertiesObjectBase<ExtendedAmount>
    {
        #region Private Data Members
        private ExtendedAmountType amountType;
        #endregion

        #region Construction
        /// <summary>
        /// Blocks parameterless construction: instances need a wrapper, a library, a payment
        /// request parent and an amount kind.
        /// </summary>
        private ExtendedAmountInternal()
        {
            throw new CimLibInvalidOperationException("Should never call this constructor");
        }

        internal ExtendedAmountInternal(ExtendedAmount wrapper, CimLibInternal cimLib, PaymentRequestInternal parent, ExtendedAmountType amountType)
            : base(wrapper, CimLibObjectType.ExtendedAmount, cimLib, parent, CimObjectType.ExtendedAmount)
        {
            // The kind is fixed here, and no setter changes it.
            this.amountType = amountType;
        }
        #endregion

        #region Public Properties
        public ExtendedAmountType ExtendedAmountType
        {
            get { return amountType;  }
        }

        public String Name
        {
            get { return GetValue(PropertyId.ExtendedAmount_Name, String.Empty); }
            set
            {
                SetValue(PropertyId.ExtendedAmount_Name, value);
                IsDirty = true;
            }
        }

        public String Description
        {
            get { return GetValue(PropertyId.ExtendedAmount_Description, String.Empty); }
            set
            {
                SetValue(PropertyId.ExtendedAmount_Description, value);
                IsDirty = true;
            }
        }

        public decimal Amount
        {
            // An unset amount reads as zero, and an unset Name or Description reads as an empty
            // string.
            get { return GetValue(PropertyId.ExtendedAmount_Amount, 0.0m); }
            set
            {
                SetValue(PropertyId.ExtendedAmount_Amount, value);
                IsDirty = true;
            }
        }
        #endregion

        #region Internal Methods
        internal override void SetObjectRequestProperties(ICimRequest request)
        {
            // An untouched object adds nothing, so the parent request carries no entry for it.
            if (IsDirty)
            {
                ICimRequest amountRequest = ServiceProviderFactory.GetService(CimLibInternal).CreateRequestSubObject(request, CimObjectType.ExtendedAmount);

                // The kind is attached to the sub-request as a meta value before its properties
                // are copied in.
                amountRequest.SetMetaValue(MetaValueId.ExtendedAmountType, amountType);

                SetRequestProperties(amountRequest);

                // The sub-request is registered in the parent request's dependent requests under
                // the ExtendedAmount key.
                request.DependentRequests.Add(CimObjectType.ExtendedAmount, amountRequest);
            }
        }

        internal override bool Locked
        {
            get { return base.Locked; }
            set { base.Locked = value; }
        }

        /// <summary>
        /// Resets all stored properties and the user data to their defaults; the amount kind is
        /// kept.
        /// </summary>
        internal void Clear()
        {
            base.ClearProperties();
            userData = Defaults.UserData;
        }
        #endregion
    }
}
