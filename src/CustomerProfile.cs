/*
 * Exposes a customer profile publicly. Its fields, its payment profile and ship-to address
 * collections, and its gateway calls all forward to a CustomerProfileInternal made in the
 * constructor. The CimLib passed in serves as both the owning library and the parent of the
 * profile. Payments go through the SubmitPayment overloads or CreatePaymentRequest, which return
 * the internal object's results unchanged.
 */
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
	public class CustomerProfile : CimLibObjectBase
	{
		#region Wrapped

		private CustomerProfileInternal typedWrapped;

		#endregion // Wrapped

		#region Constructor

		private CustomerProfile()
		{
			throw new CimLibInvalidOperationException("Illeagal call of default constructor for CustomerProfile");
		}

		/// <summary>
		/// Defaults the request verb to Unknown.
		/// </summary>
		internal CustomerProfile(CimLib parent)
			: this(parent, CimServiceRequestVerb.Unknown)
		{
		}

		/// <summary>
		/// parent must be non-null since its Wrapped is read; it is given to the base twice, as
		/// library and as parent.
		/// </summary>
		internal CustomerProfile(CimLib parent, CimServiceRequestVerb requestVerb)
			: base(parent, parent, CimLibObjectType.CustomerProfile)
		{
			typedWrapped = new CustomerProfileInternal(this, parent.Wrapped, requestVerb);
			Internal = typedWrapped;
		}

		#endregion // Constructor

		#region Public API

		public string Id
		{
			get
			{
				return typedWrapped.Id;
			}
			set
			{
				typedWrapped.Id = value;
			}
		}

		public string ReferenceId
		{
			get
			{
				return typedWrapped.ReferenceId;
			}
			set
			{
				typedWrapped.ReferenceId = value;
			}
		}

		public CimObjectLoadState LoadState
		{
			get
			{
				return typedWrapped.LoadState;
			}
		}

		public string MerchantCustomerId
		{
			get { return typedWrapped.MerchantCustomerId; }
			set { typedWrapped.MerchantCustomerId = value; }
		}

		public string Description
		{
			get { return typedWrapped.Description; }
			set { typedWrapped.Description = value; }
		}

		public string Email
		{
			get { return typedWrapped.Email; }
			set { typedWrapped.Email = value; }
		}

		public PaymentProfiles PaymentProfiles
		{
			get { return typedWrapped.PaymentProfiles; }
		}

		public CustomerAddresses ShipToAddresses
		{
			get { return typedWrapped.ShipToAddresses; }
		}

		public GatewayResponse RefreshFromGateway()
		{
			return typedWrapped.RefreshFromGateway();
		}

		public GatewayResponse Save()
		{
			return typedWrapped.Save();
		}

		/// <summary>
		/// Overload without a payment profile id; which profile is charged is left to the internal
		/// SubmitPaymentRequest.
		/// </summary>
		public GatewayResponse SubmitPayment(decimal amount)
		{
			return typedWrapped.SubmitPaymentRequest(amount);
		}

		public GatewayResponse SubmitPayment(string paymentProfileId, decimal amount)
		{
			return typedWrapped.SubmitPaymentRequest(paymentProfileId,amount);
		}

		public PaymentRequest CreatePaymentRequest(string paymentProfileId)
		{
			return typedWrapped.CreatePaymentRequest(paymentProfileId);
		}

		public PaymentRequest CreatePaymentRequest()
		{
			return typedWrapped.CreatePaymentRequest();
		}

		#endregion // Public API

		#region Internal API

		/// <summary>
		/// The setter replaces only typedWrapped; the base Internal property keeps the object
		/// assigned in the constructor.
		/// </summary>
		internal CustomerProfileInternal Wrapped
		{
			get { return typedWrapped; }
			set { typedWrapped = value; }
		}

		#endregion // Internal API
		#region Debugger API

		private string DebuggerDisplay()
		{
			return typedWrapped.DebuggerDisplay();
		}

		#endregion // Debugger API
	}
}
