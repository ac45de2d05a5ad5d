/*
 * Exposes a typed, named and described decimal amount that belongs to a payment request, as a
 * public wrapper. Its properties read and write straight through to an internal object created in
 * the constructor.
 */
namespace BraneLia.CimLib
{
    using BraneLia.CimLib.Interfaces;
    using BraneLia.CimLib.Common;

    using EAInternal = BraneLia.CimLib.Internal.ExtendedAmountInternal;

    public class ExtendedAmount : CimLibObjectBase
    {
        private Internal.ExtendedAmountInternal typedWrapped = null;

        /// <summary>
        /// Throws, so instances can only be made through the internal constructor below.
        /// </summary>
        private ExtendedAmount()
        {
            throw new CimLibInvalidOperationException("Illeagal call of default constructor for ExtendedAmount");
        }


        /// <summary>
        /// The amount type is fixed here and is only readable afterwards; parent must not be null,
        /// because its Wrapped object is read.
        /// </summary>
        internal ExtendedAmount(CimLib cimLib, PaymentRequest parent, ExtendedAmountType amountType)
            : base(cimLib, parent, CimLibObjectType.ExtendedAmount)
        {
            typedWrapped = new EAInternal(this, cimLib.Wrapped, parent.Wrapped, amountType);
            this.Internal = this.typedWrapped;
        }

        public ExtendedAmountType ExtendedAmountType
        {
            get { return typedWrapped.ExtendedAmountType; }
        }

        public string Name
        {
            get { return typedWrapped.Name; }
            set { typedWrapped.Name = value; }
        }

        public string Description
        {
            get { return typedWrapped.Description; }
            set { typedWrapped.Description = value; }
        }

        public decimal Amount
        {
            get { return typedWrapped.Amount; }
            set { typedWrapped.Amount = value; }
        }

        internal Internal.ExtendedAmountInternal Wrapped
        {
            get { return typedWrapped; }
        }
    }
}
