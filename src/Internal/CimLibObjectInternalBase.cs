/*
 * Holds the shared state behind one internal object in the CimLib hierarchy: its parent, object
 * kind, user data, public wrapper and the owning library in both its public and internal forms.
 * Chained constructors fill that state and take the library from the parent when none is given.
 * The members return it, reaching the internal library through the public one.
 */
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib.Internal
{
    /// <summary>
    ///   This is a generic helper object to manage sub-objects in the CimLib hierarchy.
    ///   Specifically this allows for a cross between public and internal objects.  If the internal
    ///   representation changes, the internal will be determined by an access through the public object
    ///   rather than the internal, thus protecting the public faces from changes under the hood.
    /// </summary>
    internal abstract class CimLibObjectInternalBase : ICimLibObjectInternal
    {
        protected ICimLibObjectInternal parent;
        protected object userData;
        protected CimLib cimLib;
        protected CimLibInternal cimLibInternal;
        protected CimLibObjectType libObjectType;
        protected CimLibObjectBase wrapper;

        #region Internal Constructors

        /// <summary>
        /// Leaves every field at its default, so the library, parent and wrapper stay null until a
        /// subclass sets them.
        /// </summary>
        internal CimLibObjectInternalBase()
        {
        }

        internal CimLibObjectInternalBase(
            CimLibObjectBase wrapper,
            CimLibObjectType libObjectType,
            CimLibInternal cimLibInternal,
            ICimLibObjectInternal parent)
        {
            this.wrapper = wrapper;
            this.libObjectType = libObjectType;
            this.cimLibInternal = cimLibInternal;

            // Lookups use the public library kept here; the CimLibInternal property reaches the
            // internal one again through it.
            if (cimLibInternal != null)
            {
                cimLib = cimLibInternal.Wrapper<CimLib>();
            }

            this.parent = parent;
        }

        /// <summary>
        /// Takes the library from the parent, so an object built with a null parent gets no library
        /// at all.
        /// </summary>
        internal CimLibObjectInternalBase(CimLibObjectBase wrapper, CimLibObjectType libObjectType, ICimLibObjectInternal parent) :
            this(wrapper, libObjectType, (parent != null) ? parent.CimLibInternal : null, parent)
        {
        }

        internal CimLibObjectInternalBase(CimLibObjectBase wrapper, CimLibObjectType libObjectType) : this(wrapper, libObjectType, null)
        {
        }

        #endregion

        #region ICimLibObjectInternal Members

        public virtual ICimLibObjectInternal Parent
        {
            get { return parent; }
            internal set { parent = value; }
        }

        public virtual object UserData
        {
            get { return userData; }
            set { userData = value; }
        }

        public CimLib CimLibPublic
        {
            get { return cimLib; }
        }

        public CimLibInternal CimLibInternal
        {
            // Reads through the public library rather than the stored cimLibInternal field, so it
            // needs cimLib to have been set at construction.
            get { return cimLib.Wrapped; }
        }

        public CimLibObjectType LibObjectType
        {
            get { return libObjectType; }
        }

        public T Wrapper<T>()
            where T : CimLibObjectBase
        {
            // Yields null when the wrapper is absent or is not a T.
            return wrapper as T;
        }

        #endregion
    }
}
