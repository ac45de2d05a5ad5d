/*
 * Internal contract for library objects, exposing the parent, a user data slot, the public and
 * internal library handles, the object type and a typed wrapper accessor.
 */
using BraneLia.CimLib.Internal;

namespace BraneLia.CimLib.Interfaces
{
    internal interface ICimLibObjectInternal
    {
        // Properties
        ICimLibObjectInternal Parent { get; }
        object UserData { get; set; }

        // Accessors
        CimLib CimLibPublic { get; }
        CimLibInternal CimLibInternal { get; }

        CimLibObjectType LibObjectType { get; }

        T Wrapper<T>() where T : CimLibObjectBase;
    }
}
