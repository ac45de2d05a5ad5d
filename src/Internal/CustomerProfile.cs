/*
 * Models a customer profile with its own fields and two child collections, payment profiles and
 * ship-to addresses, plus the top-level collection of profiles. The profile routes every value
 * read and write, and most public calls, through MaybeLoad, so a profile that starts with only an
 * id loads itself on first use. Its dirty flag combines its own with both collections', a new
 * LoadState is pushed down to every child, and request building writes the profile's fields and
 * then each collection's. The profiles collection either submits a new profile on Add or fills
 * itself from a list of ids, lazily or by fetching each one while reporting progress.
 */
using System;
using System.Collections.Specialized;
using System.Text;

using BraneLia.CimLib.Common;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
    internal class CustomerProfileInternal : CimObjectBase<CustomerProfile>
    {
        #region construction

        private const string kfldCustomer_ProfileTag            = "profile";
        private const string kfldCustomer_PaymentProfilesTag    = "paymentProfiles";
        private const string kfldCustomer_ShipToListTag         = "shipToList";

        /// <summary>
        /// Filled once by the static constructor with three node names and shared by all instances.
        /// </summary>
        private static StringCollection dataNodeNames = new StringCollection();

        /// <summary>
        /// Both collections are created in the constructor, so later code uses them without null
        /// checks.
        /// </summary>
        private PaymentProfiles     paymentProfiles;
        private CustomerAddresses   shipToAddresses;

        // 'private' access modifier: should never be called
        private CustomerProfileInternal()
        {
            // Only the constructor below can build a usable profile.
            throw new CimLibInvalidOperationException("Should not call default constructor on CustomerProfileInternal.");
        }

        /// <summary>
        /// The CimLibInternal is passed to the base both as the library and as the parent object.
        /// </summary>
        internal CustomerProfileInternal(CustomerProfile wrapper, CimLibInternal parent, CimServiceRequestVerb requestVerb)
            : base(wrapper, CimLibObjectType.CustomerProfile, parent, parent, CimObjectType.CustomerProfile, requestVerb)
        {
            // The contained collections constructed here need to reach the wrapper object,
            // so the wrapper is given access to this internal object first.
            wrapper.Wrapped = this;

            paymentProfiles = new PaymentProfiles(wrapper);
            shipToAddresses = new CustomerAddresses(wrapper);
        }

        static CustomerProfileInternal()
        {
            // Runs once per type before first use, so the names are present before any instance
            // exists.
            dataNodeNames.AddRange(new string[] { "merchantCustomerId", "description", "email" });
        }

        #endregion  // construction

        #region public properties

        public string MerchantCustomerId
        {
            get { return GetValue(PropertyId.CustomerProfile_MerchantCustomerId, string.Empty); }
            set { SetValue(PropertyId.CustomerProfile_MerchantCustomerId, value); IsDirty = true; }
        }

        public string Description
        {
            get { return GetValue(PropertyId.CustomerProfile_Description, string.Empty); }
            set { SetValue(PropertyId.CustomerProfile_Description, value); IsDirty = true; }
        }

        public string Email
        {
            get { return GetValue(PropertyId.CustomerProfile_Email, string.Empty); }
            set { SetValue(PropertyId.CustomerProfile_Email, value); IsDirty = true; }
        }

        /// <summary>
        /// Both collection getters call MaybeLoad first, so a profile known only by its id is
        /// filled before its collection is handed out.
        /// </summary>
        public PaymentProfiles PaymentProfiles
        {
            get { MaybeLoad(); return paymentProfiles; }
        }

        public CustomerAddresses ShipToAddresses
        {
            get { MaybeLoad(); return shipToAddresses; }
        }

        public ValidationMode ValidationMode
        {
            // Without a stored value the result is ValidationMode.None; the stored object is cast
            // back to the enum.
            get { return (ValidationMode)GetValue(PropertyId.CustomerProfile_ValidationMode, ValidationMode.None); }
            set { SetValue(PropertyId.CustomerProfile_ValidationMode, value); IsDirty = true; }
        }

        public override CimObjectLoadState LoadState
        {
            get { return base.LoadState; }

            // The new state is given to the profile and then to every payment profile and address.
            // The loops read the public properties, so MaybeLoad runs during this setter.
            set
            {
                base.LoadState = value;

                foreach (PaymentProfile paymentProfile in this.PaymentProfiles)
                    paymentProfile.Wrapped.LoadState = value;

                foreach (CustomerAddress address in this.ShipToAddresses)
                    address.Wrapped.LoadState = value;
            }
        }

        #endregion // public properties

        #region public methods

        /// <summary>
        /// Throws when Id is empty. Otherwise fetches the profile and, when it came back without
        /// reported errors, copies both its fields and its collections into this object, keeping
        /// references to it valid.
        /// </summary>
        public override GatewayResponse RefreshFromGateway()
        {
            GatewayResponse result = null;
            if (!string.IsNullOrEmpty(Id))
            {
                CustomerProfile custLiveObject = cimLibInternal.GetCustomerProfile(Id);
                result = cimLibInternal.LastResponse;
                if (custLiveObject != null && (result == null || (result != null && !result.ErrorsOccurred)))
                {
                    custLiveObject.Wrapped.CopyPropertiesTo(this);
                    custLiveObject.Wrapped.CopyCollectionsTo(this);
                }
            }
            else
            {
                throw new CimLibInvalidOperationException("Attempt to call RefreshFromGateway when the id = 0.");
            }

            return result;
        } // RefreshFromGateway

        /// <summary>
        /// Both SubmitPaymentRequest overloads charge this profile as CimLib.SubmitPayment does;
        /// without a payment profile id the one with the lowest id is charged.
        /// </summary>
        public GatewayResponse SubmitPaymentRequest(decimal amount)
        {
            // MaybeLoad runs before the gateway call, as it does in every public method here.
            MaybeLoad();

            return cimLibInternal.SubmitPayment(Id, amount);
        }

        public GatewayResponse SubmitPaymentRequest(string paymentProfileId, decimal amount)
        {
            MaybeLoad();

            return cimLibInternal.SubmitPayment(Id, paymentProfileId, amount);
        }

        public PaymentRequest CreatePaymentRequest(string paymentProfileId)
        {
            MaybeLoad();

            return new PaymentRequest(cimLib, this.Wrapper<CustomerProfile>(), paymentProfileId);
        }

        /// <summary>
        /// Charges-to-be are built on the first entry by index; an empty collection or a null first
        /// entry throws instead.
        /// </summary>
        public PaymentRequest CreatePaymentRequest()
        {
            MaybeLoad();

            if (paymentProfiles.Count == 0)
                throw new CimLibInvalidOperationException("Attempt to create a PaymentRequest on a CustomerProfile with no PaymentProfiles.  Perhaps try using CustomerProfile.CreatePaymentRequest(string paymentProfileId) instead.");

            PaymentProfile payProfile = paymentProfiles[0];
            if (null == payProfile)
                throw new CimLibInvalidOperationException("Attempt to create a PaymentRequest on a CustomerProfile with a null PaymentProfile."
                                                            + "  Perhaps try using CustomerProfile.CreatePaymentRequest(string paymentProfileId) instead.");

            // Delegates to the overload with that profile's Id, which runs MaybeLoad again.
            return CreatePaymentRequest(payProfile.Id);
        }

        public PaymentProfile CreatePaymentProfile()
        {
            MaybeLoad();

            // Builds the payment profile with this profile's wrapper as its parent.
            return new PaymentProfile(cimLib, this.Wrapper<CustomerProfile>());
        }

        public CustomerAddress CreateCustomerAddress()
        {
            MaybeLoad();

            // Builds the address with this profile's wrapper as its parent; its request checks
            // then rely on this profile's Id and state.
            return new CustomerAddress(cimLib, this.Wrapper<CustomerProfile>());
        }

        #endregion // public methods

        #region internal methods

        /// <summary>
        /// True when the profile itself or either collection is dirty, so a change to one address
        /// makes the whole profile dirty.
        /// </summary>
        internal override bool IsDirty
        {
            get
            {
                return base.IsDirty ||
                        paymentProfiles.Wrapped.IsDirty ||
                        shipToAddresses.Wrapped.IsDirty;
            }
        } // IsDirty

        /// <summary>
        /// Overridden so that every value read or write through the base first loads the profile.
        /// </summary>
        internal override bool SetValue(PropertyId id, object value)
        {
            MaybeLoad();

            return base.SetValue(id, value);
        }

        internal override object GetValue(PropertyId id, object defaultValue)
        {
            MaybeLoad();

            return base.GetValue(id, defaultValue);
        }

        /// <summary>
        /// Does nothing for the Unknown verb. Any verb other than Create needs a non-empty Id and
        /// sends it as the profile id; then the profile's own properties and both collections' are
        /// written into the same request.
        /// </summary>
        internal override void SetObjectRequestProperties(ICimRequest request)
        {
            CimServiceRequestVerb verb = RequestTypeMapper.GetServiceVerb(request.RequestType);

            if (verb != CimServiceRequestVerb.Unknown)
            {
                if (CimServiceRequestVerb.Create != verb)
                {
                    if (string.IsNullOrEmpty(Id))
                    {
                        throw new CimLibInvalidOperationException("Error: A CustomerProfile has a no Id value, but a request action other than Create.");
                    }

                    request.SetProperty(PropertyId.CustomerProfile_CustomerProfileId, Id);
                }

                SetRequestProperties(request);

                paymentProfiles.Wrapped.SetRequestProperties(request);
                shipToAddresses.Wrapped.SetRequestProperties(request);
            }
        }

        internal override void RemoveFromContainedDictionaries()
        {
            base.RemoveFromContainedDictionaries();
        }

        /// <summary>
        /// Replaces the target's contents with this object's items. The reference checks matter: if
        /// both objects shared a collection, clearing the target first would also empty the source
        /// before it was copied.
        /// </summary>
        internal void CopyCollectionsTo(CustomerProfileInternal target)
        {
            if (!object.ReferenceEquals(paymentProfiles, target.paymentProfiles))
            {
                target.paymentProfiles.Clear();
                foreach (PaymentProfile paymentProfile in paymentProfiles)
                {
                    // Not using target.PaymentProfiles.Wrapped.Add here to avoid the additional submit
                    target.paymentProfiles.Wrapped.AddWithoutSubmit(paymentProfile);
                }
            }

            if (!object.ReferenceEquals(shipToAddresses, target.shipToAddresses))
            {
                target.shipToAddresses.Clear();
                foreach (CustomerAddress shippingAddress in shipToAddresses)
                {
                    // Not using target.ShipToAddresses.Wrapped.Add here to avoid the additional submit
                    target.shipToAddresses.Wrapped.AddWithoutSubmit(shippingAddress);
                }
            }
        }

        /// <summary>
        /// Builds a one-line summary from the load state. For LiveInSync, Id "12",
        /// MerchantCustomerId "M1", no Email, two payment profiles and one address it gives
        /// "[12{live/in-sync}(M1/&lt;empty&gt;)]: PaymentProfiles=2, Addresses=1". Reading the
        /// fields goes through GetValue, so MaybeLoad can run here; any exception gives
        /// "CustomerProfile".
        /// </summary>
        internal string DebuggerDisplay()
        {
            string result = string.Empty;

            try
            {
                string objState = "<empty>";

                switch (LoadState)
                {              
                    case CimObjectLoadState.Error:
                        objState = "Error on load";
                        break;

                    case CimObjectLoadState.Empty:
                        objState = "[new/empty]";
                        break;

                    case CimObjectLoadState.LiveIdOnly:
                        // Only the Id is shown, without any field reads.
                        objState = string.Format("[{0}(not loaded)]", Id.ToString());
                        break;

                    case CimObjectLoadState.NewModified:
                    case CimObjectLoadState.LiveInSync:
                    case CimObjectLoadState.LiveModified:
                        string stateString = string.Empty;
                        switch (LoadState)
                        {
                            case CimObjectLoadState.NewModified:
                                stateString = "new/modified";
                                break;
                            case CimObjectLoadState.LiveInSync:
                                stateString = "live/in-sync";
                                break;
                            case CimObjectLoadState.LiveModified:
                                stateString = "live/modified";
                                break;
                        }

                        StringBuilder emailOrName = new StringBuilder();
                        if (!string.IsNullOrEmpty(MerchantCustomerId))
                        {
                            emailOrName.Append(MerchantCustomerId);
                        }
                        else
                        {
                            emailOrName.Append("<empty>");
                        }
                        emailOrName.Append("/");
                        if (!string.IsNullOrEmpty(Email))
                        {
                            emailOrName.Append(Email);
                        }
                        else
                        {
                            emailOrName.Append("<empty>");
                        }
                        // The doubled braces write literal braces around the state text.
                        objState = string.Format("[{0}{{{1}}}({2})]: PaymentProfiles={3}, Addresses={4}",
                            Id.ToString(), stateString, emailOrName.ToString(), paymentProfiles.Count, shipToAddresses.Count
                            );
                        break;
                }

                result = objState;
            }
            catch (Exception) { result = "CustomerProfile"; }

            return result;
        }

        #endregion // internal methods
    } // class CustomerProfileInternal

    /// <summary>
    /// Top-level collection of profiles; its parent is the library's internal object.
    /// </summary>
    internal class CustomerProfilesInternal : CimDictionaryBase<CustomerProfile>
    {
        #region construction

        // 'private' access modifier: should never be called
        private CustomerProfilesInternal()
        {
            throw new CimLibInvalidOperationException("Should never call this constructor");
        }

        /// <summary>
        /// parent is dereferenced for its wrapper, so it must not be null here.
        /// </summary>
        internal CustomerProfilesInternal(CustomerProfiles wrapper, CimLibInternal parent)
            : base(wrapper, parent.Wrapper<CimLib>(), CimLibObjectType.CustomerProfiles, parent, CimObjectType.CustomerProfile, false) { }

        #endregion // construction

        #region public methods

        /// <summary>
        /// Add submits the new profile and adds it once the gateway has created it; the returned
        /// Id is whatever the gateway assigned, empty when it refused the profile.
        /// </summary>
        public string AddNew(string merchantCustomerId, string description, string email)
        {
            // The profile is built with the Create verb, so its request sends no profile id.
            CustomerProfile newCustomer = new CustomerProfile(CimLibPublic, CimServiceRequestVerb.Create);

            newCustomer.MerchantCustomerId = merchantCustomerId;
            newCustomer.Description = description;
            newCustomer.Email = email;

            Add(newCustomer);

            return newCustomer.Id;
        } // AddNew

        #endregion // public methods

        #region internal methods

        /// <summary>
        /// In lazy mode each id becomes an unloaded profile with only its Id set and no gateway
        /// call. Otherwise each id is fetched, progress is reported, failures go into errors
        /// instead of the collection, and a true return from the progress callback stops the loop.
        /// Completion is reported in both modes.
        /// </summary>
        internal void LoadFromIds(GatewayResponse getProfileIdsResponse, System.Collections.Generic.List<String> ids, bool lazyLoad)
        {
            int total = ids.Count;
            int count = 0;
            bool stopLoad = false;
            int loaded = 0;

            System.Collections.Generic.Dictionary<string, GatewayResponse> errors = new System.Collections.Generic.Dictionary<string, GatewayResponse>();

            foreach (string id in ids)
            {
                // The stop is checked at the top of the next pass, so the profile whose progress
                // report returned true is still added when it loaded without errors.
                if (stopLoad) break;

                CustomerProfile newCus = null;

                if (lazyLoad)
                {
                    // No fixed verb: the profile's state decides it, a get while only its id is
                    // known and an update once it is loaded and changed.
                    CustomerProfileInternal cusProfileInternal = CreateNew(CimLibPublic, CimServiceRequestVerb.Unknown) as CustomerProfileInternal;
                    if (null != cusProfileInternal)
                    {
                        newCus = cusProfileInternal.Wrapper<CustomerProfile>();
                        // The Id is set after the wrapper is taken, leaving the profile in its
                        // id-only state for MaybeLoad.
                        cusProfileInternal.Id = id;
                    }
                }
                else
                {
                    GatewayResponse responseObject;
                    newCus = RetrieveGatewayObject(this.Wrapper<CustomerProfiles>(), id, out responseObject);

                    // The count is incremented before the call, so with three ids the callback
                    // sees (3, 1), (3, 2) and (3, 3).
                    stopLoad = cimLibPublic.OnReportLoadProgress(total, ++count, id, responseObject);

                    if (responseObject.ErrorsOccurred)
                    {
                        // Dictionary.Add throws ArgumentException if the same id appears twice in
                        // ids and fails both times.
                        errors.Add(id, responseObject);
                        newCus = null;
                    }
                    else
                        loaded++;
                }

                // Don't directly call Add, otherwise a submit gateway call will occur.
                if (newCus != null)
                    AddWithoutSubmit(newCus);
            }

            // In lazy mode loaded stays 0, since only fetched profiles are counted.
            cimLibPublic.OnPopulateCompleted(total, loaded, getProfileIdsResponse, errors, stopLoad);
        } // LoadFromIds

        // GetCustomerProfile 
        internal static CustomerProfile GetCustomerProfile(CimLibObjectBase requestingObject, string customerProfileId)
        {
            GatewayResponse response = null;
            // Retrieves through the library's profile collection reached from the requesting
            // object; the gateway response is discarded.
            return requestingObject.CimLib.CustomerProfiles.Wrapped.RetrieveGatewayObject(requestingObject, customerProfileId, out response);
        } // GetCustomerProfile 

        #endregion // internal methods
        #region protected methods

        internal override CimObjectBase<CustomerProfile> CreateNew(CimLibObjectBase parent, CimServiceRequestVerb requestVerb)
        {
            // The parent argument is not used; every profile is built with the library as its
            // parent.
            return (new CustomerProfile(CimLibPublic, requestVerb)).Wrapped;
        }

        internal override void SetRequestProperties(ICimRequest request)
        {
            // Always throws, so a profiles collection can never write itself into a request.
            throw new CimLibInvalidOperationException("Cannot SetRequestProperties on a CustomerProfiles collection since it is not a child of any other Request object");
        }

        #endregion // protected methods
    } // class CustomerProfilesInternal
}
