/*
 * Holds gateway objects keyed by their internal Id and keeps their parents and gateway state in
 * step with the collection. Adding an item moves both its internal and public parent to this
 * collection's side and submits it to the gateway, unless suspendSubmitOnAdd is set. In that case
 * an item with no Id gets a negative temporary Id instead, and AddWithoutSubmit is the method that
 * sets the flag around Add. Removing an item deletes its internal object first.
 * RetrieveGatewayObject builds Get requests through the subclass's CreateNew, and
 * SetRequestProperties attaches one dependent request per item to an outgoing request.
 */
namespace BraneLia.CimLib.Internal
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using BraneLia.CimLib.Common;
    using BraneLia.CimLib.Interfaces;

    internal abstract class CimDictionaryBase<TValue> : KeyedCollection<string, TValue>, ICimLibObjectInternal where TValue : CimLibObjectBase
    {
        protected bool isPubliclyReadOnly = false;
        protected CimObjectType containedObjectType = CimObjectType.Unknown;
        protected ICimLibObjectInternal parent = null;
        protected CimLib cimLibPublic = null;
        protected CimLibInternal cimLibInternal = null;
        protected CimLibObjectType libObjectType = CimLibObjectType.Unknown;
        protected CimLibObjectBase wrapper = null;
        protected object userData = null;

        // This flag indicates whether or not changes to this collection are submitted to the gateway automatically.  For instance, when items are
        // added to or deleted from a Payment Authorization and Capture transaction, because that transaction just captures the funds that have already
        // been authorized.  And failed transaction log items do not exist in the gateway at all.
        protected bool suspendSubmitOnAdd = false;

        /// <summary>
        /// Decremented after each use, so the Ids issued are -1, -2, -3 and so on.
        /// </summary>
        protected int tempId = -1;        // In the case of deleted transactions,  several transactions can have the same Ids, therefore we need to keep track of Ids for each collection.
                                          // This is always a negative temporary ID, for new items that have not yet been submitted to the server.  They all need a unique Id,
                                          // and they are submitted in order from smallest to largest.

        internal CimDictionaryBase()
        {
        }

        /// <summary>
        /// cimLib may be null, in which case cimLibInternal is null as well; userData and the
        /// submit flag keep their defaults.
        /// </summary>
        internal CimDictionaryBase(CimLibObjectBase wrapper, CimLib cimLib, CimLibObjectType libObjectType, CimLibObjectInternalBase parent, CimObjectType containedObjectType, bool isPubliclyReadOnly)
        {
            this.parent = parent;
            this.wrapper = wrapper;
            this.cimLibPublic = cimLib;
            this.cimLibInternal = (cimLib == null ? null : cimLib.Wrapped);
            this.libObjectType = libObjectType;
            this.containedObjectType = containedObjectType;
            this.isPubliclyReadOnly = isPubliclyReadOnly;
        }

        /// <summary>
        /// Subclasses return a new internal object of the contained type for the given parent and
        /// verb; RetrieveGatewayObject uses it to build Get requests.
        /// </summary>
        internal abstract CimObjectBase<TValue> CreateNew(CimLibObjectBase parent, CimServiceRequestVerb requestVerb);

        #region ICimLibObjectInternal Members

        public ICimLibObjectInternal Parent
        {
            get { return parent; }
        }

        public CimLib CimLibPublic
        {
            get { return cimLibPublic; }
        }

        public CimLibInternal CimLibInternal
        {
            get { return cimLibInternal; }
        }

        public CimLibObjectType LibObjectType { get { return libObjectType; } }

        /// <summary>
        /// Gives null when the wrapper is not of type T, so GetPublicParent can test each
        /// collection type safely.
        /// </summary>
        public T Wrapper<T>() where T : CimLibObjectBase
        {
            return wrapper as T;
        }

        public object UserData
        {
            get { return userData; }
            set { userData = value; }
        }

        #endregion

        /// <summary>
        /// Items whose Internal is not a CimObjectBase&lt;TValue&gt; are not added and nothing is
        /// thrown. The index argument is not used: a stored item always goes to the end.
        /// </summary>
        protected override void InsertItem(int index, TValue item)
        {
            CimObjectBase<TValue> typedInternal = item.Internal as CimObjectBase<TValue>;

            if (typedInternal != null)
            {
                GatewayResponse response = null;
                CimLibObjectBase newPublicParent = null;
                CimLibObjectBase oldPublicParent = item.Parent;

                // Both parents are switched before any submit and are put back if the add does not
                // go through.
                newPublicParent = GetPublicParent();

                if (newPublicParent != null)
                {
                    item.Parent = newPublicParent;
                }

                ICimLibObjectInternal oldInternalParent = typedInternal.Parent;

                typedInternal.Parent = Parent;

                // On the normal path, only a NewModified item is submitted; any other load state
                // throws, after the catch restores the old parents.
                if (!suspendSubmitOnAdd)
                {
                    try
                    {
                        if (typedInternal.LoadState == CimObjectLoadState.NewModified)
                        {
                            response = typedInternal.Submit();
                        }
                        else
                        {
                            throw new CimLibInvalidOperationException("Cannot add item to collection that already exists on the gateway.");
                        }
                    }
                    catch
                    {
                        // A refused or failed add also puts both parents back.
                        typedInternal.Parent = oldInternalParent;
                        item.Parent = oldPublicParent;
                        throw;
                    }
                }
                else
                {
                    // With submission suspended, an item without an Id takes the next temporary
                    // Id: the first gets -1, the next -2, so keys stay distinct within this
                    // collection.
                    if (string.IsNullOrEmpty(typedInternal.Id))
                    {
                        typedInternal.Id = tempId.ToString();

                        --tempId;

                        // Check for rollover
                        if (tempId == int.MinValue)
                        {
                            // The reset happens before int.MinValue is ever handed out, so
                            // numbering starts again at -1.
                            tempId = -1;
                        }
                    }
                }

                // The item is stored only when submission was suspended or the gateway answered
                // without errors. A response with errors restores both old parents and does not
                // throw, so the caller must check for the item or the response.
                if (suspendSubmitOnAdd || ((response != null) && !response.ErrorsOccurred))
                {
                    base.InsertItem(this.Count, item);

                    typedInternal.Parent = Parent;

                    if (newPublicParent != null)
                    {
                        item.Parent = newPublicParent;
                    }
                }
                else
                {
                    typedInternal.Parent = oldInternalParent;
                    item.Parent = oldPublicParent;
                }
            }
        }

        /// <summary>
        /// Deletes the item's internal object before taking it out of the list. An index at or past
        /// Count skips the delete, and the base call then throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void RemoveItem(int index)
        {
            if (this.Count > index)
            {
                TValue item = this[index];

                if (item != null)
                {
                    CimObjectBase<TValue> typedInternal = (item.Internal as CimObjectBase<TValue>);

                    if (typedInternal != null)
                    {
                        typedInternal.Delete();
                    }
                }
            }

            base.RemoveItem(index);
        }

        /// <summary>
        /// Replacing an item by index is always refused; items can only be added or removed.
        /// </summary>
        protected override void SetItem(int index, TValue item)
        {
            throw new System.NotSupportedException("Cannot assign items into a CustomerProfiles collection");
        }

        /// <summary>
        /// An item with no CimObjectBase&lt;TValue&gt; internal gets an empty key. Since the key is
        /// the Id, SetGatewayId must be used to change an Id once the item is stored.
        /// </summary>
        protected override string GetKeyForItem(TValue item)
        {
            string key = string.Empty;
            CimObjectBase<TValue> cimObject = item.Internal as CimObjectBase<TValue>;

            if (cimObject != null)
            {
                key = cimObject.Id;
            }

            return key;
        }


        #region Internal methods

        /// <summary>
        /// The finally block clears the flag even when Add throws, so later adds submit again.
        /// </summary>
        internal void AddWithoutSubmit(TValue item)
        {
            suspendSubmitOnAdd = true;
            try
            {
                Add(item);
            }
            finally
            {
                suspendSubmitOnAdd = false;
            }
        }

        /// <summary>
        /// The fetched object is not added to this collection. On errors the result is
        /// default(TValue), so the caller must inspect gatewayResponse.
        /// </summary>
        internal TValue RetrieveGatewayObject(CimLibObjectBase requestingObject, string id, out GatewayResponse gatewayResponse)
        {
            TValue retVal = default(TValue);
            // parent must be set here, because its wrapper becomes the parent of the request
            // object.
            CimObjectBase<TValue> requestObject = CreateNew(parent.Wrapper<CimLibObjectBase>(), CimServiceRequestVerb.Get);
            CimServiceRequestType serviceRequestType = RequestTypeMapper.GetServiceRequestType(CimServiceRequestVerb.Get, containedObjectType);

            gatewayResponse = null;

            requestObject.Id = id;

            ICimRequest request = requestObject.GetRequest(serviceRequestType);

            gatewayResponse = cimLibInternal.SubmitRequest(requestObject.Wrapper<TValue>(), request, requestObject.UniqueId);

            if (!gatewayResponse.ErrorsOccurred)
            {
                // ReturnData is cast straight to TValue, so the gateway response must carry an
                // object of the contained type.
                retVal = (TValue)gatewayResponse.ReturnData;

                // Indicate that this object is in sync.
                CimObjectBase<TValue> typedInternal = retVal.Internal as CimObjectBase<TValue>;

                if (typedInternal != null)
                {
                    typedInternal.LoadState = CimObjectLoadState.LiveInSync;
                    typedInternal.Parent = requestingObject.Internal;
                }
            }

            return retVal;
        }

        /// <summary>
        /// True as soon as any item's internal object reports dirty; false for an empty collection.
        /// </summary>
        internal virtual bool IsDirty
        {
            get
            {
                bool retVal = false;

                foreach (TValue item in this)
                {
                    CimObjectBase<TValue> cimObject = item.Internal as CimObjectBase<TValue>;

                    if ((cimObject != null) && cimObject.IsDirty)
                    {
                        retVal = true;
                        break;
                    }
                }

                return retVal;
            }
        }

        #endregion

        /// <summary>
        /// For each item, derives the request type from the outgoing request's verb and the
        /// contained object type. It then creates a child request, fills it from the item, and
        /// registers it as a dependent of request under containedObjectType.
        /// </summary>
        internal virtual void SetRequestProperties(ICimRequest request)
        {
            foreach (TValue item in this)
            {
                CimObjectBase<TValue> cimObject = item.Internal as CimObjectBase<TValue>;

                if (cimObject != null)
                {
                    CimServiceRequestType serviceRequestType = RequestTypeMapper.GetServiceRequestType(RequestTypeMapper.GetServiceVerb(request.RequestType), containedObjectType);
                    ICimRequest newRequest = ServiceProviderFactory.GetService(cimLibInternal).CreateRequest(request, item, serviceRequestType);

                    cimObject.SetRequestProperties(newRequest);

                    request.DependentRequests.Add(containedObjectType, newRequest);
                }
            }
        }

        /// <summary>
        /// Gives an item created along with its parent its gateway id: the item is keyed by that
        /// id from then on and is in sync with the gateway.
        /// </summary>
        internal void SetGatewayId(TValue item, string id)
        {
            // The cast throws if the item's internal object is not a CimObjectBase<TValue>.
            CimObjectBase<TValue> typedInternal = (CimObjectBase<TValue>)item.Internal;
            // Must run while Id still holds the old key, because ChangeItemKey reads the current
            // key through GetKeyForItem. The item must already be in this collection.
            ChangeItemKey(item, id);
            typedInternal.Id = id;
            typedInternal.LoadState = CimObjectLoadState.LiveInSync;
        }

        /// <summary>
        /// Goes through Remove, so RemoveItem also deletes the item's internal object; returns
        /// false when no item has that key.
        /// </summary>
        internal bool RemoveFromWrappedDictionary(string id)
        {
            return Remove(id);
        }

        /// <summary>
        /// Looks up the public parent of this collection's wrapper for the three collection types
        /// handled. CustomerProfile and any other type give null, and InsertItem then leaves the
        /// item's public Parent unchanged.
        /// </summary>
        private CimLibObjectBase GetPublicParent()
        {
            CimLibObjectBase retVal = null;

            switch (libObjectType)
            {
                case CimLibObjectType.CustomerAddresses:
                    CustomerAddresses customerAddresses = this.Wrapper<CustomerAddresses>();

                    if (customerAddresses != null)
                        retVal = customerAddresses.Parent;
                    break;
                case CimLibObjectType.CustomerProfiles:
                    CustomerProfiles customerProfiles = this.Wrapper<CustomerProfiles>();

                    if (customerProfiles != null)
                        retVal = customerProfiles.Parent;
                    break;
                case CimLibObjectType.PaymentProfiles:
                    PaymentProfiles paymentProfiles = this.Wrapper<PaymentProfiles>();

                    if (paymentProfiles != null)
                        retVal = paymentProfiles.Parent;
                    break;
                case CimLibObjectType.CustomerProfile:
                    // No need to do anything, as the parent and the public parent for a customerprofile are ones in the same.
                    break;
            }

            return retVal;
        }
    }
}
