using System;
using System.Linq;

using BraneLia.CimLib.Common;

namespace BraneLia.CimLib.Interfaces {
    /// <summary>Interface used when returning value from a parent object</summary>
    public interface ICimLibObject {
        /// <summary>Gets the parent</summary>
        /// <value>The parent.</value>
        CimLibObjectBase Parent { get; }

        /// <summary>Gets or sets the user data.</summary>
        /// <value>The user data.</value>
        /// <remarks>
        ///<para>Any user object you would like to attach to the CIM object may be saved in this property.  CIM Lib does not save or depend on the data stored in this field.</para>
        /// </remarks>
        Object UserData { get; set; }

        /// <summary>Gets the CimLib pointer.</summary>
        /// <value>The CimLib.</value>
        /// <seealso cref="CimLib"/>
        CimLib CimLib { get; }

        /// <summary>Gets the type of the object.</summary>
        /// <value>The type of the object.</value>
        CimLibObjectType ObjectType { get; }
    }
}
