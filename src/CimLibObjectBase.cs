using System;
using BraneLia.CimLib.Interfaces;

namespace BraneLia.CimLib
{
    /// <summary>
    /// Base of every public CimLib object: it knows the library it belongs to, its parent object,
    /// its kind, and the internal object that does its work.
    /// </summary>
    public abstract class CimLibObjectBase : ICimLibObject
    {
        private CimLibObjectBase parent;
        private CimLib cimLib;
        private CimLibObjectType objectType;

        /// <summary>For the wrappers' own constructors, which set everything themselves.</summary>
        protected CimLibObjectBase()
        {
        }

        internal CimLibObjectBase(CimLib cimLib, CimLibObjectBase parent, CimLibObjectType objectType)
        {
            this.cimLib = cimLib;
            this.parent = parent;
            this.objectType = objectType;
        }

        /// <summary>Gets the parent.</summary>
        public CimLibObjectBase Parent
        {
            get { return parent; }
            internal set { parent = value; }
        }

        /// <summary>Gets the CimLib this object belongs to.</summary>
        public CimLib CimLib
        {
            get { return cimLib; }
            internal set { cimLib = value; }
        }

        /// <summary>Any object of the caller's; CimLib keeps it with this object and never sends it.</summary>
        public Object UserData
        {
            get { return Internal.UserData; }
            set { Internal.UserData = value; }
        }

        /// <summary>Gets the kind of object.</summary>
        public CimLibObjectType ObjectType
        {
            get { return objectType; }
        }

        internal ICimLibObjectInternal Internal { get; set; }
    }
}
