/*
 * Exposes a stored customer address as a public object whose every property and gateway call
 * forwards to a CustomerAddressInternal created in the constructor. That same internal object is
 * also put into the base class's Internal property, so the base and this class work on one
 * instance. Save and RefreshFromGateway pass the internal object's GatewayResponse straight
 * through.
 */
using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib
{
	public class CustomerAddress : CimLibObjectBase
	{
		#region Wrapped

		private CustomerAddressInternal typedWrapped;

		#endregion // Wrapped

		#region Constructors

		/// <summary>
		/// Parameterless construction always throws, so an address can only come from the internal
		/// constructors, which tie it to a CimLib.
		/// </summary>
		private CustomerAddress()
		{
			throw new CimLibInvalidOperationException("Illeagal call of default constructor for CustomerAddress.");
		}

		/// <summary>
		/// cimLib must not be null because its Wrapped is read. A null parent is allowed and passes
		/// a null internal parent. typedWrapped is set before Internal so both refer to the same
		/// object.
		/// </summary>
		internal CustomerAddress(CimLib cimLib, CimLibObjectBase parent, CimServiceRequestVerb requestVerb)
			: base(cimLib, parent, CimLibObjectType.CustomerAddress)
		{
			typedWrapped = new CustomerAddressInternal(this, cimLib.Wrapped, (parent != null ? parent.Internal : null), requestVerb);
			Internal = typedWrapped;
		}

		/// <summary>
		/// Used when no request verb applies; forwards CimServiceRequestVerb.Unknown.
		/// </summary>
		internal CustomerAddress(CimLib cimLib, CimLibObjectBase parent)
			: this(cimLib, parent, CimServiceRequestVerb.Unknown)
		{ }

		#endregion // Constructors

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

		/// <summary>
		/// Read-only here; the internal object decides the load state.
		/// </summary>
		public CimObjectLoadState LoadState
		{
			get
			{
				return typedWrapped.LoadState;
			}
		}

		public string FirstName
		{
			get { return typedWrapped.FirstName; }
			set { typedWrapped.FirstName = value; }
		}

		public string LastName
		{
			get { return typedWrapped.LastName; }
			set { typedWrapped.LastName = value; }
		}

		public string Company
		{
			get { return typedWrapped.Company; }
			set { typedWrapped.Company = value; }
		}

		public string StreetAddress
		{
			get { return typedWrapped.StreetAddress; }
			set { typedWrapped.StreetAddress = value; }
		}

		public string City
		{
			get { return typedWrapped.City; }
			set { typedWrapped.City = value; }
		}

		public string State
		{
			get { return typedWrapped.State; }
			set { typedWrapped.State = value; }
		}

		public string Zip
		{
			get { return typedWrapped.Zip; }
			set { typedWrapped.Zip = value; }
		}

		public string Country
		{
			get { return typedWrapped.Country; }
			set { typedWrapped.Country = value; }
		}

		public string FaxNumber
		{
			get { return typedWrapped.FaxNumber; }
			set { typedWrapped.FaxNumber = value; }
		}

		public string PhoneNumber
		{
			get { return typedWrapped.PhoneNumber; }
			set { typedWrapped.PhoneNumber = value; }
		}

		public GatewayResponse RefreshFromGateway()
		{
			return typedWrapped.RefreshFromGateway();
		}

		public GatewayResponse Save()
		{
			return typedWrapped.Save();
		}

		#endregion // Public API

		#region Internal API

		internal CustomerAddressInternal Wrapped
		{
			get
			{
				return typedWrapped;
			}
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
