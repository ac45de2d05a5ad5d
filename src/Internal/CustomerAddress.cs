/*
 * Models one ship-to address of a customer profile and the collection of such addresses under that
 * profile. The address fields are stored by property id through the inherited GetValue and
 * SetValue, and every setter marks the object dirty. RefreshFromGateway and
 * SetObjectRequestProperties both work from the parent CustomerProfileInternal: refresh fetches
 * the address using the parent's id and its own, and request building checks the parent's state
 * and request verb before writing the ids. The collection's insert checks the parent profile's
 * load state, so an address added to a profile not yet on the gateway is held until the profile
 * itself is created.
 */
using System;
using System.Collections.Generic;
using System.Text;

using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
	internal class CustomerAddressInternal : CimObjectBase<CustomerAddress>
	{
        /// <summary>
        /// Pairs each shown field with the text written before its value; DebuggerDisplay appends
        /// text and value for each field that has a non-empty value, so Zip "89501" adds " 89501"
        /// and an unset Company adds nothing. Country, fax and phone are not listed and never
        /// appear.
        /// </summary>
        private static readonly InitializableDictionary<PropertyId, string> debuggerProperties =
            new InitializableDictionary<PropertyId, string>(
                new KeyValuePair<PropertyId, string>[] {
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_AddressId, "Id"),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_FirstName, ", First="),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_LastName, ", Last="),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Company, ", Company="),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Address, ", "),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_City, " "),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_State, ", "),
                new KeyValuePair<PropertyId, string>(PropertyId.CustomerAddress_Zip, " ")
                }
            );

		/// <summary>
		/// The verb is handed straight to the base object; nothing in this class reads it back.
		/// </summary>
		internal CustomerAddressInternal(CustomerAddress wrapper, CimLibInternal cimLib, ICimLibObjectInternal parent, CimServiceRequestVerb requestVerb)
            : base(wrapper, CimLibObjectType.CustomerAddress, cimLib, parent, CimObjectType.CustomerAddress, requestVerb)
        {
        }

        /// <summary>
        /// Overload for callers with no verb, which passes CimServiceRequestVerb.Unknown.
        /// </summary>
        internal CustomerAddressInternal(CustomerAddress wrapper, CimLibInternal cimLib, ICimLibObjectInternal parent)
            : this(wrapper, cimLib, parent, CimServiceRequestVerb.Unknown)
        {
        }
		
		/// <summary>
		/// Every field below follows one pattern: the getter returns string.Empty when nothing is
		/// stored, and the setter sets IsDirty after storing, even when the new value equals the
		/// old one.
		/// </summary>
		public string FirstName
		{
			get { return GetValue(PropertyId.CustomerAddress_FirstName, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_FirstName, value); IsDirty = true; }
		}
		
		public string LastName
		{
			get { return GetValue(PropertyId.CustomerAddress_LastName, string.Empty); } 
			set { SetValue(PropertyId.CustomerAddress_LastName, value); IsDirty = true; }
		}
		
		public string Company
		{
			get { return GetValue(PropertyId.CustomerAddress_Company, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_Company, value); IsDirty = true; }
		}
		
		public string StreetAddress
		{
			get { return GetValue(PropertyId.CustomerAddress_Address, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_Address, value); IsDirty = true; }
		}
		
		public string City
		{
			get { return GetValue(PropertyId.CustomerAddress_City, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_City, value); IsDirty = true; }
		}
		
		public string State
		{
			get { return GetValue(PropertyId.CustomerAddress_State, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_State, value); IsDirty = true; }
		}
		
		public string Zip
		{
			get { return GetValue(PropertyId.CustomerAddress_Zip, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_Zip, value); IsDirty = true; }
		}
		
		public string Country
		{
			get { return GetValue(PropertyId.CustomerAddress_Country, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_Country, value); IsDirty = true; }
		}
		
		public string FaxNumber
		{
			get { return GetValue(PropertyId.CustomerAddress_FaxNumber, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_FaxNumber, value); IsDirty = true; }
		}
		
		public string PhoneNumber
		{
			get { return GetValue(PropertyId.CustomerAddress_PhoneNumber, string.Empty); }
			set { SetValue(PropertyId.CustomerAddress_PhoneNumber, value); IsDirty = true; }
		}

        /// <summary>
        /// Needs, in this order, a non-empty own Id, a parent, a parent that is a
        /// CustomerProfileInternal and a non-empty parent Id; the first check that fails throws
        /// CimLibInvalidOperationException and nothing is fetched. On success the gateway response
        /// is returned, which may be null.
        /// </summary>
        public override GatewayResponse RefreshFromGateway()
        {
            GatewayResponse result = null;
            if (!string.IsNullOrEmpty(Id))
            {
                if (parent != null)
                {
                    CustomerProfileInternal parentProfile = parent as CustomerProfileInternal;
                    if (parentProfile != null)
                    {
                        if (!string.IsNullOrEmpty(parentProfile.Id))
                        {
                            CustomerAddress addrLiveObject = cimLibInternal.GetShipToAddress(parentProfile.Id, Id);
                            // Read immediately after GetShipToAddress so the response belongs to
                            // this fetch and not to a later call.
                            result = cimLibInternal.LastResponse;
                            // Properties are copied only when an address came back and the
                            // response is either absent or free of errors; a fetch that reports
                            // errors leaves this object unchanged.
                            if (addrLiveObject != null && (result == null || (result != null && !result.ErrorsOccurred)))
                            {
                                // Values are copied into this existing object rather than
                                // replacing it, so references held by callers stay valid.
                                addrLiveObject.Wrapped.CopyPropertiesTo(this);
                            }
                        }
                        else
                        {
                            throw new CimLibInvalidOperationException(
                                "Attempt to call RefreshFromGateway on CustomerAddress when parent CustomerProfile has id of 0."
                                );
                        }
                    }
                    else
                    {
                        throw new CimLibInvalidOperationException(
                            "Attempt to call RefreshFromGateway on CustomerAddress when parent object is not a CustomerProfile."
                            );
                    }
                }
                else
                {
                    throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway when the object has no parent set.");
                }
            }
            else
            {
                throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway when the id = 0.");
            }

            return result;
        }

		/// <summary>
		/// Any exception while building the text yields the plain string "CustomerAddress", so a
		/// display never throws.
		/// </summary>
		internal string DebuggerDisplay()
		{
			string result = string.Empty;

			try
			{
				StringBuilder builder = new StringBuilder();
                object value;
                string strValue;
                foreach (KeyValuePair<PropertyId, string> prop in debuggerProperties)
                {
                    // A null default is passed so that unset fields come back as null and are
                    // skipped; a value whose ToString is empty is skipped as well.
                    value = GetValue(prop.Key, null);
                    if (value != null)
                    {
                        strValue = value.ToString();
                        if (!string.IsNullOrEmpty(strValue))
                            builder.AppendFormat("{0}{1}", prop.Value, value);
                    }
                }
                result = builder.ToString();
			}
			catch (Exception) { result = "CustomerAddress"; }

			return result;
		}

		/// <summary>
		/// Does nothing when the request type maps to the Unknown verb. Otherwise it requires a
		/// CustomerProfileInternal parent, then checks the parent's Id against whether this request
		/// is nested in a parent request, and only then writes ids and the address's own
		/// properties.
		/// </summary>
		internal override void SetObjectRequestProperties(ICimRequest request)
		{
			CimServiceRequestVerb verb = RequestTypeMapper.GetServiceVerb(request.RequestType);
			
			if (verb != CimServiceRequestVerb.Unknown)
			{
				// A request with a ParentRequest is treated as part of the enclosing profile
				// request.
				bool partOfCreateCustomerProfile = (null != request.ParentRequest);
				
				if (null == parent)
					throw new CimLibInvalidOperationException("Cannot submit a CustomerAddress request without a parent CustomerProfile.");

				CustomerProfileInternal parentProfile = parent as CustomerProfileInternal;

				if (null == parentProfile)
					throw new CimLibInvalidOperationException("Cannot submit a CustomerAddress  request without a parent CustomerProfile.");

				// A parent with no Id is allowed only when this request is nested; a stand-alone
				// request needs the gateway id of the profile.
				if (string.IsNullOrEmpty(parentProfile.Id))
				{
					if (!partOfCreateCustomerProfile)
						throw new CimLibInvalidOperationException(
							"Cannot process a stand-alone CustomerAddress when the parent CustomerProfile does not have a valid gateway customerProfileId.");
				}

				// Inside an enclosing request only Create with a parent lacking an Id passes.
				// Create with a parent that already has an Id gets the first message; any other
				// verb gets the second.
				if (partOfCreateCustomerProfile)
				{
					if (CimServiceRequestVerb.Create != verb || !string.IsNullOrEmpty(parentProfile.Id))
					{
						if (CimServiceRequestVerb.Create == verb)
							throw new CimLibInvalidOperationException(
								"Cannot create a CustomerAddress request within a CreateCustomerProfile request when the parent CustomerProfile already exists on the gateway.");

						throw new CimLibInvalidOperationException(
							"The Authroize.Net CIM service does not support including CustomerAddress requests as part of an enclosing CustomerProfile request for any other action than Create."
							);
					}
				}

				// With no parent Id, which only the nested Create reaches, no ids are written and
				// the address goes with its profile.
				if (!string.IsNullOrEmpty(parentProfile.Id))
				{
					request.SetProperty(PropertyId.CustomerAddress_CustomerProfileId, parentProfile.Id);

					// A Create sends only the profile id; every other verb also sends this
					// address's Id.
					if (CimServiceRequestVerb.Create != verb)
						request.SetProperty(PropertyId.CustomerAddress_AddressId, Id);
				}

                // The address's own properties are written last, after both ids.
                SetRequestProperties(request);
			} // else send nothing, such as in the case of the request type being unknown
		}

        internal override void RemoveFromContainedDictionaries()
        {
            base.RemoveFromContainedDictionaries();
        }

        internal void Clear()
        {
            // Empties the stored property values; getters then return string.Empty again.
            ClearProperties();
        } // Clear
	} // class CustomerAddressInternal

    /// <summary>
    /// Collection of addresses belonging to one CustomerProfileInternal, which is passed as its
    /// parent.
    /// </summary>
    internal class CustomerAddressesInternal : CimDictionaryBase<CustomerAddress>
    { 
        #region construction

        /// <summary>
        /// A null parent gives the base a null CimLib as well as a null parent.
        /// </summary>
        internal CustomerAddressesInternal(CustomerAddresses wrapper, CustomerProfileInternal parent)
            : base(wrapper, parent != null ? parent.CimLibPublic : null,
                    CimLibObjectType.CustomerAddresses, parent, CimObjectType.CustomerAddress, false)
        {
        }
        #endregion  // construction

        #region public methods

        /// <summary>
        /// While the parent profile is Empty or NewModified, not yet on the gateway, the add is not
        /// submitted: the address is created with the parent. The flag is always reset in finally, so
        /// one insert never affects the next.
        /// </summary>
        protected override void InsertItem(int index, CustomerAddress item)
        {
            try
            {
                // Suspend submits if we are in the middle of a Create/Modify, where the Submit comes later.
                if (parent != null)
                {
                    // Only the Empty and NewModified states suspend the submit; any other load
                    // state, a null parent or a parent of another type lets the base insert submit
                    // normally.
                    CustomerProfileInternal parentProfile = parent as CustomerProfileInternal;
                    if (parentProfile != null &&
                                ((CimObjectLoadState.NewModified == parentProfile.LoadState) ||
                                 (CimObjectLoadState.Empty == parentProfile.LoadState)))
                    {
                        suspendSubmitOnAdd = true;
                    }
                }
                // The flag is read during this base call, so it must be set before it and is
                // cleared only afterwards.
                base.InsertItem(index, item);
            }
            finally { suspendSubmitOnAdd = false; }
        } // InsertItem 

        /// <summary>
        /// Goes through the profile's ShipToAddresses property, which runs MaybeLoad on the profile
        /// first; the gateway response from the retrieve is discarded.
        /// </summary>
        internal static CustomerAddress GetCustomerAddress(CustomerProfile parentProfile, string addressId)
        {
            GatewayResponse response = null;
            return parentProfile.ShipToAddresses.Wrapped.RetrieveGatewayObject(parentProfile, addressId, out response);
        } // GetCustomerAddress

        #endregion // public methods


        #region protected methods

        /// <summary>
        /// Builds the public CustomerAddress wrapper with the given parent and verb and returns the
        /// internal object it wraps.
        /// </summary>
        internal override CimObjectBase<CustomerAddress> CreateNew(CimLibObjectBase parent, CimServiceRequestVerb requestVerb)
        {
            return (new CustomerAddress(this.CimLibPublic, parent, requestVerb)).Wrapped;
        }

        #endregion // protected methods
    } // class CustomerAddressesInternal
}
