/*
 * Keeps a gateway-backed object's load state in step with what has been sent to and returned from
 * the gateway, using three lookup tables built once in the static constructor: one for the
 * outcomes of gateway requests and two for local edits. Save and Delete pick a verb and call
 * Submit, which resolves the final request type from verb and load state through RequestType,
 * builds a request carrying credentials, sends it with the instance's unique id, copies gateway
 * ids back after a create, and then advances loadState. Local changes made through SetValue and
 * the Id setter go through UpdateState, which never stores the Error target. The verb must be set
 * before Submit runs, because RequestType reads the stored requestType and writes its resolved
 * value back. Dictionaries that cache the object register through OnAddToDictionary, so
 * RemoveFromContainedDictionaries can later drop it by Id.
 */
using System;
using System.Collections.Generic;
using CimApi = BraneLia.CimLib.Interfaces;
using System.Collections;
using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.Internal
{
    /// <summary>
    /// Base class for CIM objects stored on the gateway. Tracks the object's load state
    /// and submits requests for it.
    /// </summary>
    internal abstract class CimObjectBase<PublicType> : CimPropertiesObjectBase<PublicType> where PublicType : CimLibObjectBase
    {
        /// <summary>
        /// Stays Guid.Empty when the parameterless constructor is used; the full constructor gives
        /// each instance a new Guid, which Submit passes to SubmitRequest with every request.
        /// </summary>
        private Guid uniqueId = Guid.Empty;

        /// <summary>
        /// Gateway id, empty until the Id setter accepts a value. MaybeLoad refuses to load while
        /// it is null or empty, and RemoveFromContainedDictionaries uses it as the key to remove.
        /// </summary>
        private string id = string.Empty;

        /// <summary>
        /// Holds the combined request type rather than the bare verb; RequestVerb converts to and
        /// from it using objectType, and the RequestType getter may overwrite it with the type it
        /// resolves.
        /// </summary>
        private CimServiceRequestType requestType = CimServiceRequestType.Unknown;

        private CimApi.ICimRequest request;

        /// <summary>
        /// Created only by the full constructor. As a List it accepts the same dictionary twice,
        /// and OnRemoveFromDictionary then takes out just one of the entries.
        /// </summary>
        private List<CimDictionaryBase<PublicType>> containedInDictionaries;

        /// <summary>
        /// Read by Save, Delete, RequestType and MaybeLoad to choose what to do. It changes after a
        /// successful Submit, through an accepted UpdateState, in MaybeLoad after a good refresh,
        /// and through the LoadState setter.
        /// </summary>
        private CimObjectLoadState loadState;

        /// <summary>
        /// When true, MaybeLoad returns null without contacting the gateway, even for an object
        /// that has only an id.
        /// </summary>
        private bool suspendLazyLoading = false;

        /// <summary>
        /// Selects the table UpdateState reads. The two tables differ in two cells: Modified from
        /// LiveIdOnly, and IdSet from LiveModified. The internal table accepts both and yields
        /// LiveModified, while the public table rejects both.
        /// </summary>
        private bool useInternalStates = false;

        /// <summary>
        /// Define the allowed state transitions for remote operations.
        /// </summary>
        private static LoadStateTransitions StateTransitions;

        /// <summary>
        /// Define the allowed state transitions for local operations
        /// with public states.
        /// </summary>
        private static NonGatewayTransitions LocalTransitions;

        /// <summary>
        /// Define the allowed state transitions for local operations
        /// with internal states.
        /// </summary>
        private static NonGatewayTransitions LocalInternalTransitions;

        /// <summary>
        /// Reloads the object from the gateway.
        /// </summary>
        public abstract GatewayResponse RefreshFromGateway();

        /// <summary>
        /// Leaves uniqueId empty, id empty, requestType Unknown and containedInDictionaries null,
        /// and runs the base class's parameterless constructor instead of passing a wrapper or
        /// parent.
        /// </summary>
        internal CimObjectBase()
        {
        }

        /// <summary>
        /// The constructor used by wrapper classes to instantiate an instance of the base class.
        /// </summary>     
        /// <param name="cimLib">The internal class containing the wrapper being initialized.</param>
        /// <param name="objectType">The type of class being initialized.</param>
        /// <param name="requestVerb">The type of request to make after initializing an instance of this class.</param>
        internal CimObjectBase(CimLibObjectBase wrapper, CimLibObjectType libObjectType, CimLibInternal cimLib,
            Interfaces.ICimLibObjectInternal parent, CimObjectType objectType, CimServiceRequestVerb requestVerb) : 
            base(wrapper, libObjectType, cimLib, parent, objectType)
        {
            this.uniqueId = Guid.NewGuid();
            this.id = string.Empty;
            // The base constructor has already run at this point, so objectType is set and the
            // setter can map the verb to a request type for this kind of object.
            this.RequestVerb = requestVerb;
            this.containedInDictionaries = new List<CimDictionaryBase<PublicType>>();
        }

        /// <summary>Id of CIM object on gateway</summary>       
        public string Id
        {
            get
            {
                return id;
            }
            internal set
            {
                // Runs the IdSet transition first. Under the public table, Empty becomes
                // LiveIdOnly; NewModified, LiveIdOnly and LiveInSync stay as they are;
                // LiveModified, Deleted and Error are rejected. For example, giving an empty
                // object a known id moves it to LiveIdOnly, so a later MaybeLoad fetches its
                // fields.
                if (this.UpdateState(CimObjectLocalOperation.IdSet) == CimObjectLoadState.Error)
                {
                    throw new CimLibInvalidOperationException("Attempt to set Id property on object when object already has a gateway id.");
                }
                // Reached only after the transition was accepted, so a rejected set leaves both
                // the id and the load state as they were.
                this.id = value;
            }
        }

        /// <summary>User-defined reference Id</summary>
        public string ReferenceId
        {
            get
            {
                // Read from the inherited property store, falling back to an empty string when no
                // value is held.
                return this.GetValue(BraneLia.CimLib.Common.PropertyId.General_ReferenceId, string.Empty);
            }
            set
            {
                // Goes through this class's SetValue override, so a changed reference id also runs
                // the Modified transition.
                this.SetValue(BraneLia.CimLib.Common.PropertyId.General_ReferenceId, value);
            }
        }

        /// <summary>
        /// Gets or sets the current load state of the object.
        /// </summary>
        public virtual CimObjectLoadState LoadState
        {
            get { return loadState; }
            // Writes the state directly without consulting any transition table. In this class it
            // is the only path that can put the object into the Error state, because UpdateState
            // never stores Error and Submit throws instead of storing it.
            set { loadState = value; }
        }

        /// <summary>
        /// Submit an update request to the gateway for all changes to the object,
        /// but only if the status indicated changes have been made that have not already
        /// been saved.
        /// </summary>
        public virtual GatewayResponse Save()
        {
            // Stays null when no request is sent: for LiveInSync, and for Empty and LiveIdOnly,
            // which have no case in the switch.
            GatewayResponse response = null;

            switch (loadState)
            {
                // The verb is set to Update, so a verb left by an earlier Get or Validate is not
                // sent again in place of the change.
                case CimObjectLoadState.LiveModified:
                    RequestVerb = CimServiceRequestVerb.Update;
                    // With loadState LiveModified, RequestType resolves Update to Update. After a
                    // successful response the gateway table maps LiveModified plus Update to
                    // LiveInSync, so a second Save sends nothing.
                    response = Submit();
                    break;

                case CimObjectLoadState.LiveInSync:
                    //no action, the caller can use this method
                    //without caring to ensure the object is dirty.
                    break;

                case CimObjectLoadState.Deleted:
                    throw new CimLibInvalidOperationException("Attempt to save an object that was already deleted.");

                case CimObjectLoadState.Error:
                    throw new CimLibInvalidOperationException("Attempt to save an object in the Error state");

                case CimObjectLoadState.NewModified:
                    // Save never issues a Create, so a new object cannot reach the gateway through
                    // this method.
                    throw new CimLibInvalidOperationException("Attempt to save changes to an object which has not been added to the gateway.  You must first add the object to its parent collection to create it on the gateway.");
            }

            // Callers must allow for null here as well as for a response whose ErrorsOccurred is
            // set; in the error case Submit leaves loadState unchanged.
            return response;
        }

        #region internal properties

        /// <summary>
        /// Unique id of this object instance, passed along with gateway requests.
        /// </summary>
        internal Guid UniqueId
        {
            get { return this.uniqueId; }
        }

        /// <summary>
        /// Gets the request type, resolved from the current request verb
        /// and the object's load state.
        /// </summary>
        internal virtual CimServiceRequestType RequestType
        {
            // Reading this property can change requestType and can throw. It keeps an explicit
            // Delete, Get or Validate. It turns Unknown, Create or Update into the verb the load
            // state calls for, then stores and returns the mapped type. For example, a verb of
            // Update on a NewModified object is stored and returned as the Create type.
            get
            {
                //only create/update/delete/validate/get are applicable here.
                //an exception will be thrown if the request type is not valid
                //for the object's load state.

                CimServiceRequestVerb verb = RequestTypeMapper.GetServiceVerb(this.requestType);
                // Unknown here means the stored requestType is kept as it is, for instance when
                // the stored verb is one this switch does not list.
                CimServiceRequestVerb result = CimServiceRequestVerb.Unknown;
                switch (verb)
                {
                    //no load state/verb squashing when these verbs were given
                    case CimServiceRequestVerb.Delete:
                    // These verbs pass through whatever the load state is; the gateway transition
                    // table in Submit decides afterwards whether the move was allowed.
                    case CimServiceRequestVerb.Get:
                    case CimServiceRequestVerb.Validate:
                        result = verb;
                        break;

                    case CimServiceRequestVerb.Unknown:
                    case CimServiceRequestVerb.Create:
                    case CimServiceRequestVerb.Update:
                        //all other loadState/verb combinations can lead to create
                        // or update behavior depending on the current load state
                        switch (this.loadState)
                        {
                            // A verb of Unknown, Create or Update on an object not yet on the
                            // gateway always resolves to Create.
                            case CimObjectLoadState.NewModified:
                                result = CimServiceRequestVerb.Create;
                                break;

                            case CimObjectLoadState.LiveInSync:
                            case CimObjectLoadState.LiveModified:
                                result = CimServiceRequestVerb.Update;
                                break;

                            // An object known only by its id is fetched rather than written, so
                            // submitting it with no explicit verb loads it. The gateway table then
                            // moves it from LiveIdOnly to LiveInSync.
                            case CimObjectLoadState.LiveIdOnly:
                                result = CimServiceRequestVerb.Get;
                                break;

                            // Empty, Deleted and Error throw only when the verb is Unknown, Create
                            // or Update; a Delete, Get or Validate verb on these states gets
                            // through the earlier case.
                            case CimObjectLoadState.Empty:
                                throw new CimLibInvalidOperationException("Cannot create or update empty record");

                            case CimObjectLoadState.Deleted:
                                throw new CimLibInvalidOperationException("Cannot create or update deleted record");

                            case CimObjectLoadState.Error:
                                throw new CimLibInvalidOperationException("Cannot create or update record when it is in error state.");
                        }
                        break;
                }

                if (result != CimServiceRequestVerb.Unknown)
                {
                    // The resolved verb is paired with this object's objectType, so the same verb
                    // yields a different request type for each kind of object.
                    this.requestType = RequestTypeMapper.GetServiceRequestType(result, this.objectType);
                }

                return this.requestType;
            }
        }

        /// <summary>
        /// Gets or sets the request verb.
        /// </summary>
        internal virtual CimServiceRequestVerb RequestVerb
        {
            // Reading the verb goes through the RequestType getter, so it can also rewrite
            // requestType or throw for Empty, Deleted or Error objects.
            get { return RequestTypeMapper.GetServiceVerb(this.RequestType); }
            // Only the stored value changes here; the load state is applied when RequestType is
            // next read.
            set { this.requestType = RequestTypeMapper.GetServiceRequestType(value, this.objectType); }
        }

        internal virtual CimApi.ICimRequest Request
        {
            get { return this.request; }
            set { this.request = value; }
        }
        
        internal bool SuspendLazyLoading
        {
            // Consulted only by MaybeLoad in this class.
            get { return this.suspendLazyLoading; }
            set { this.suspendLazyLoading = value; }
        }
        internal bool UseInternalStates
        {
            // Consulted only by UpdateState, so switching it changes how later local edits move
            // the state but leaves the current state alone.
            get { return useInternalStates; }
            set { useInternalStates = value; }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Sets a property value and marks the object as modified when the value was changed.
        /// </summary>
        internal override bool SetValue(BraneLia.CimLib.Common.PropertyId id, object value)
        {
            // The inherited SetValue reports whether it stored the value; the state is touched
            // only when it did.
            bool result = base.SetValue(id, value);
            if (result)
            {
                // The result of UpdateState is not checked here, so a rejected Modified transition
                // leaves the state as it was without an exception. Under the public table, editing
                // a LiveIdOnly object keeps it LiveIdOnly, and Save then sends nothing for it.
                this.UpdateState(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified);
            }

            return result;
        }

        /// <summary>
        /// Delete the object from the gateway.
        /// </summary>
        internal virtual void Delete()
        {

            // The three live states send a Delete request, which RequestType keeps as Delete, and
            // a successful response moves each of them to Deleted. This method leaves the object
            // in any dictionaries that hold it.
            switch (this.loadState)
            {
                case CimObjectLoadState.LiveIdOnly:
                case CimObjectLoadState.LiveInSync:
                case CimObjectLoadState.LiveModified:
                    this.RequestVerb = CimServiceRequestVerb.Delete;
                    this.Submit();
                    break;

                case CimObjectLoadState.Error:
                    throw new CimLibInvalidOperationException("Attempt to delete object in error state from gateway.");

                // No request is sent for these states and the load state is left as it is; an
                // Empty or NewModified object does not become Deleted here.
                case CimObjectLoadState.Empty:
                //if the object is new and has not been created on the gateway,
                //this is a Remove or "Delete" from the local collection
                case CimObjectLoadState.NewModified:

                //in this case, do nothing because a delete has already
                //taken place
                case CimObjectLoadState.Deleted:
                    //no action
                    break;
            }

        }

        /// <summary>
        /// Create and initialize a Request object of type requestType
        /// for the object.
        /// </summary>
        internal virtual CimApi.ICimRequest GetRequest(CimServiceRequestType requestType)
        {
            // The request is created with credentials first and then handed to
            // SetObjectRequestProperties with this object.
            CimApi.ICimRequest request = CreateRequest(this.cimLibInternal, this, requestType);

            this.SetObjectRequestProperties(request);

            return request;
        }

        /// <summary>
        /// Submits a request for the current request type to the gateway and,
        /// when it succeeds, moves the object to its next load state.
        /// </summary>
        internal GatewayResponse Submit()
        {
            GatewayResponse response = null;

            // Read once before sending; this may throw for Empty, Deleted or Error objects whose
            // verb resolves to a create or update.
            CimServiceRequestType requestType = this.RequestType;
            if (requestType != CimServiceRequestType.Unknown)
            {
                //submit the request, which may have multiple dependent children objects.
                CimApi.ICimRequest request = this.GetRequest(requestType);

                // The object's own wrapper is the requestor, so a gateway error names it as its
                // source.
                CimLibObjectBase wrapper = this.Wrapper<PublicType>();
                // The object's unique id goes with the request, so the service can tell this
                // instance's submissions apart from those of other objects.
                response = this.cimLibInternal.SubmitRequest(wrapper, request, this.uniqueId);
                
                // A response with errors leaves the id and the load state untouched; the caller
                // sees the errors through the returned response.
                if (!response.ErrorsOccurred)
                {
				    // Runs before the state changes, so a newly created object still has
				    // NewModified as its state when its Id is assigned. The IdSet transition keeps
				    // NewModified in both local tables, which lets the assignment through.
				    this.SetIdPropertyOnCreate(request, response);

                    // loadState has not changed yet, so RequestVerb resolves to the same verb that
                    // was sent. For example, NewModified with a Create verb sent gives LiveInSync
                    // here.
                    CimObjectLoadState nextState = StateTransitions[this.loadState][this.RequestVerb];
                    // The check runs after the gateway has accepted the request. For example, a
                    // Get on a Deleted object passes RequestType, is sent, and then throws here
                    // because the table maps Deleted plus Get to Error.
                    if (nextState == CimObjectLoadState.Error)
                    {
                        throw new CimLibInvalidOperationException(String.Format("Illegal transition from {0} state to {1} state.", this.loadState.ToString(), nextState.ToString()));
                    }
                    this.loadState = nextState;
                }
            }
            else
            {
                // Reached when RequestType returns Unknown, which happens when the stored type is
                // Unknown and its verb is one RequestType does not resolve.
                throw new CimLibInvalidOperationException("Request submitted with no action to perform.");
            }

            return response;
        }

        /// <summary>
        /// Shared implementation of state transitions for public and internal state usage.
        /// UpdateState provides this shared implementation exposed separately to the
        /// public and internal interfaces.
        /// </summary>
        internal CimObjectLoadState UpdateState(CimObjectLocalOperation op)
        {
            // Error is the rejection signal. It is returned to the caller but never stored, so the
            // Id setter can throw on it while SetValue ignores it.
            CimObjectLoadState nextState = CimObjectLoadState.Error;

            if (this.UseInternalStates)
            {
                // Two-level lookup: the row is the current load state and the column is the local
                // operation.
                nextState = LocalInternalTransitions[this.loadState][op];
            }
            else
            {
                nextState = LocalTransitions[this.loadState][op];
            }

            if (nextState != CimObjectLoadState.Error)
            {
                loadState = nextState;
            }
            else
            {
                //don't clobber the current state with "error" state.
            }

            return nextState;
        }

        /// <summary>
        /// Records a dictionary that caches this object, so the object can be
        /// removed from it when it is invalidated.
        /// </summary>
        /// <param name="dictionary"></param>
        internal void OnAddToDictionary(CimDictionaryBase<PublicType> dictionary)
        {
            // Registration lets RemoveFromContainedDictionaries find every dictionary that caches
            // this object; OnRemoveFromDictionary undoes it.
            this.containedInDictionaries.Add(dictionary);
        }

        /// <summary>
        /// See remarks for OnAddToDictionary.
        /// </summary>
        /// <param name="dictionary"></param>
        internal void OnRemoveFromDictionary(CimDictionaryBase<PublicType> dictionary)
        {
            this.containedInDictionaries.Remove(dictionary);
        }

        /// <summary>
        /// Invalidate the object by removing it from the contained-in collections.
        /// </summary>
        internal virtual void RemoveFromContainedDictionaries()
        {
            // Each registered dictionary is asked to drop the entry keyed by the current Id, so
            // the Id must still hold the key the object was stored under. The registration list
            // itself is not cleared here.
            foreach (CimDictionaryBase<PublicType> collection in this.containedInDictionaries)
            {
                if (collection != null)
                {
                    collection.RemoveFromWrappedDictionary(this.Id);
                }
            }
        }

        /// <summary>
        /// Sets the parameters on a request from this object for submission as a child
        /// of another command.
        /// </summary>
        internal virtual void SetRequestPropertiesAsChild(CimApi.ICimRequest request)
        {
            // The verb comes from the parent request and the type from this object. For example, a
            // parent create request produces a create request for this object's own type.
            CimServiceRequestType requestType = RequestTypeMapper.GetServiceRequestType(
                RequestTypeMapper.GetServiceVerb(request.RequestType),
                this.objectType);

            // Unlike CreateRequest, which passes null, the parent request is passed in here, and
            // no credentials are set on the child.
            CimApi.ICimRequest childRequest = ServiceProviderFactory.GetService(this.CimLibInternal).CreateRequest(request, this.Wrapper<PublicType>(), requestType);

            // The child is filled by SetRequestProperties, not by SetObjectRequestProperties as in
            // GetRequest.
            SetRequestProperties(childRequest);

            // The child is keyed by this object's type in the parent's dependent requests, so it
            // travels with the parent instead of being submitted alone.
            request.DependentRequests.Add(this.objectType, childRequest);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Creates a request of the specified type and sets the merchant
        /// authentication properties.
        /// </summary>
        internal static CimApi.ICimRequest CreateRequest(CimLibInternal cimLib, CimLibObjectInternalBase parent, CimServiceRequestType requestType)
        {
            // Static, so it uses only its arguments; the wrapper passed to the service comes from
            // parent, not from any instance of this class.
            CimApi.ICimService service = ServiceProviderFactory.GetService(cimLib);

            CimServiceRequestVerb verb = RequestTypeMapper.GetServiceVerb(requestType);
            // A null parent request makes this a top-level request rather than a child of another
            // one.
            CimApi.ICimRequest request = service.CreateRequest(null, parent.Wrapper<PublicType>(), requestType);

            // The login and transaction key are copied from cimLib onto every request built here,
            // so requests made by GetRequest carry them.
            request.SetProperty(BraneLia.CimLib.Common.PropertyId.Authentication_MerchantId, cimLib.ApiLogin);
            request.SetProperty(BraneLia.CimLib.Common.PropertyId.Authentication_TransactionKey, cimLib.TransactionKey);

            return request;
        }

        /// <summary>
        /// Loads on demand: it acts only when lazy loading is not suspended, the object is
        /// LiveIdOnly and it has an id. Otherwise it returns null and sends nothing.
        /// </summary>
        protected virtual GatewayResponse MaybeLoad()
        {
            GatewayResponse response = null;
            if (!this.suspendLazyLoading && loadState == CimObjectLoadState.LiveIdOnly && !string.IsNullOrEmpty(Id))
            {
                // RefreshFromGateway is abstract, so each derived type decides how its fields are
                // fetched.
                response = this.RefreshFromGateway();
                // A null response or one with errors keeps the object LiveIdOnly, so the next call
                // to this method tries again.
                if(response != null && !response.ErrorsOccurred)
                {
                    // The state is set directly rather than through the gateway table; this
                    // matches the table's LiveIdOnly plus Get entry.
                    loadState = CimObjectLoadState.LiveInSync;
                }
            }
            return response;
        }

        /// <summary>
        /// Sets the Id of a newly created object from the gateway response.
        /// </summary>
        protected virtual void SetIdPropertyOnCreate(CimApi.ICimRequest request, GatewayResponse response)
        {
            // Only create requests return new ids; TransactionRequest objects are excluded even
            // when the verb is Create.
            if (RequestTypeMapper.GetServiceVerb(request.RequestType) == CimServiceRequestVerb.Create &&
                request.ObjectType != CimObjectType.TransactionRequest)
            {
                string result = string.Empty;
                switch (request.ObjectType)
                {
                    // The return data is cast directly to string, so any other type throws
                    // InvalidCastException; a null is let through and leaves the Id unchanged.
                    case CimObjectType.CustomerAddress:
                        {
                            result = (string)response.ReturnData;
                            break;
                        }

                    case CimObjectType.CustomerProfile:
                        {
                            // A profile create returns the profile id and also the ids of the
                            // payment profiles and shipping addresses created with it.
                            CreateCustomerProfileResponseData createResponse = response.ReturnData as CreateCustomerProfileResponseData;
                            if (createResponse != null)
                            {
                                result = createResponse.CustomerProfileId;

                                // The child ids are handed out only when this object is a
                                // CustomerProfileInternal; for any other type only the profile id
                                // is kept.
                                CustomerProfileInternal cp = this as CustomerProfileInternal;
                                if (cp != null)
                                {
                                    // Ids are matched by position, so the i-th returned id goes to
                                    // PaymentProfiles[i], and the collection must be in the same
                                    // order as in the request. The count check runs before any
                                    // child is touched.
                                    if (createResponse.PaymentProfileIds.Count != cp.PaymentProfiles.Count)
                                    {
                                        // Throwing here skips the Id assignment below, so the
                                        // profile keeps an empty Id. Submit then does not advance
                                        // its state, although the gateway has already processed
                                        // the create.
                                        throw new CimLibInvalidOperationException("Different number of profile ids returned from gateway than PaymentProfiles in createCustomerProfile request.");
                                    }
                                    for (int i = 0; i < createResponse.PaymentProfileIds.Count; i++)
                                    {
                                        // Each assignment goes through the child's Id setter and
                                        // runs its IdSet transition, which throws if that child's
                                        // state rejects an id; the collection then keys the child
                                        // by that id, and the child is in sync with the gateway.
                                        cp.PaymentProfiles.Wrapped.SetGatewayId(cp.PaymentProfiles[i], createResponse.PaymentProfileIds[i]);
                                    }

                                    // Checked only after all payment profile ids have been
                                    // assigned, so a mismatch here leaves those children already
                                    // updated.
                                    if (createResponse.ShippingAddressIds.Count != cp.ShipToAddresses.Count)
                                    {
                                        throw new CimLibInvalidOperationException("Different number of address ids returned from gateway than CustomerAddresses in createCustomerProfile request.");
                                    }
                                    for (int i = 0; i < createResponse.ShippingAddressIds.Count; i++)
                                    {
                                        // Same positional matching as for payment profiles:
                                        // ShippingAddressIds[i] goes to ShipToAddresses[i].
                                        cp.ShipToAddresses.Wrapped.SetGatewayId(cp.ShipToAddresses[i], createResponse.ShippingAddressIds[i]);
                                    }
                                }
                            }

                            break;
                        }

                    case CimObjectType.PaymentProfile:
                        {
                            // Only the first element of the list is used; an empty list makes the
                            // index throw ArgumentOutOfRangeException.
                            ArrayList results = response.ReturnData as ArrayList;
                            if (results != null)
                            {
                                result = (string)results[0];
                            }

                            break;
                        }
                }

                // When no id was found the Id is left as it was, yet Submit still moves a
                // NewModified object to LiveInSync.
                if (!string.IsNullOrEmpty(result))
                {
                    // Goes through the Id setter, so the IdSet transition runs; in NewModified it
                    // keeps NewModified and the id is accepted.
                    this.Id = result;
                }
            }
        }

        #endregion

        #region static onetime initialization

        /// <summary>
        /// Inner row of the gateway table: maps the verb of a request that succeeded to the state
        /// the object moves to, with Error marking a move that is not allowed.
        /// </summary>
        private class TransitionTargets : BraneLia.CimLib.Common.InitializableDictionary<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>
        {
            internal TransitionTargets(KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] initialValues) : base(initialValues) { }
        }

        /// <summary>
        /// Outer level of the gateway table, keyed by the current load state; Submit indexes it as
        /// StateTransitions[state][verb].
        /// </summary>
        private class LoadStateTransitions : BraneLia.CimLib.Common.InitializableDictionary<CimObjectLoadState, TransitionTargets>
        {
            internal LoadStateTransitions(KeyValuePair<CimObjectLoadState, TransitionTargets>[] initialValues) : base(initialValues) { }
        }

        /// <summary>
        /// Inner row of a local table: maps a local operation (Unknown, Modified or IdSet) to the
        /// resulting state, where Error means UpdateState rejects it and keeps the current state.
        /// </summary>
        private class NonGatewayTransitionTargets : BraneLia.CimLib.Common.InitializableDictionary<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>
        {
            internal NonGatewayTransitionTargets(KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] initialValues) : base(initialValues) { }
        }

        /// <summary>
        /// Outer level of the local tables, keyed by the current state; one instance holds the
        /// public rules and another the internal rules.
        /// </summary>
        private class NonGatewayTransitions : BraneLia.CimLib.Common.InitializableDictionary<CimObjectLoadState, NonGatewayTransitionTargets>
        {
            internal NonGatewayTransitions(KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>[] initialValues) : base(initialValues) { }
        }

        /// <summary>
        /// Runs once for each constructed PublicType, so each gets its own copy of the tables. In
        /// the gateway table, Unknown keeps every state; Get leads to LiveInSync except from
        /// Deleted; Create is allowed only from NewModified and Error; Update and Validate only
        /// from LiveInSync, LiveModified and Error; Delete from every state except Empty. In the
        /// local tables, Modified turns Empty into NewModified and LiveInSync into LiveModified,
        /// IdSet turns Empty into LiveIdOnly, and Deleted and Error reject both operations.
        /// </summary>
        static CimObjectBase()
        {
            //initialize the state transitions made by gateway requests
            //row
            StateTransitions = new LoadStateTransitions(
                new KeyValuePair<CimObjectLoadState, TransitionTargets>[] {
                    //row:State Empty
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.Empty,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.Empty),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.Error),

                    })),

                    //row:State NewModified (Insert)
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.NewModified,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.Error),

                    })),

                    //row:State LiveIdOnly
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.LiveIdOnly,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.LiveIdOnly),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.Error),

                    })),

                    //row:State LiveInSync
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.LiveInSync,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.LiveInSync),

                    })),

                    //row:State LiveModified
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.LiveModified,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.LiveInSync),

                    })),

                    //row:State Deleted
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.Deleted,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.Error),

                    })),

                    //row:State Error
                    new KeyValuePair<CimObjectLoadState, TransitionTargets>(CimObjectLoadState.Error,
                    new TransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>[] {
                        //Verb            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Unknown, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Create, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Delete, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Get, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Update, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimServiceRequestVerb, CimObjectLoadState>(BraneLia.CimLib.Common.CimServiceRequestVerb.Validate, CimObjectLoadState.LiveInSync),

                    }))
                }
            );

            //initialize the state transitions made when an operation is performed on the
            //object *without* a gateway request (in-memory, live-field-editing state
            //machine).
            LocalTransitions = new NonGatewayTransitions(
                new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>[] {
                    //row:State Empty
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Empty,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Empty),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveIdOnly),

                    })),

                    //row:State NewModified
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.NewModified,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.NewModified),

                    })),

                    //row:State LiveIdOnly
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveIdOnly,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveIdOnly),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveIdOnly),

                    })),

                    //row:State LiveInSync
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveInSync,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveInSync),

                    })),

                    //row:State LiveModified
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveModified,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.Error),

                    })),

                    //row:State Deleted
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Deleted,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.Error),

                    })),

                    //row:State Error
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Error,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.Error),

                    }))
                }
            );

            //initializes the local transitions made when using internal states
            LocalInternalTransitions = new NonGatewayTransitions(
                new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>[] {
                    //row:State Empty
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Empty,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Empty),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveIdOnly),

                    })),

                    //row:State NewModified
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.NewModified,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.NewModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.NewModified),

                    })),

                    //row:State LiveIdOnly
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveIdOnly,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveIdOnly),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveIdOnly),

                    })),

                    //row:State LiveInSync
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveInSync,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveInSync),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveInSync),

                    })),

                    //row:State LiveModified
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.LiveModified,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.LiveModified),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.LiveModified),

                    })),

                    //row:State Deleted
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Deleted,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Deleted),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.Error),

                    })),

                    //row:State Error
                    new KeyValuePair<CimObjectLoadState, NonGatewayTransitionTargets>(CimObjectLoadState.Error,
                    new NonGatewayTransitionTargets(
                    new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>[] {
                        //Operation            Target
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Unknown, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.Modified, CimObjectLoadState.Error),
                        //column
                        new KeyValuePair<BraneLia.CimLib.Common.CimObjectLocalOperation, CimObjectLoadState>(BraneLia.CimLib.Common.CimObjectLocalOperation.IdSet, CimObjectLoadState.Error),

                    }))
                }
            );
        }
        #endregion
    }
}
