using System;

namespace BraneLia.CimLib.Common {
    /// <summary>
    /// Known CRUD verbs used in the gateway.
    /// </summary>
    enum CimServiceRequestVerb {
        /// <summary>Default.  Use Meta Action to figure out Verb.</summary>
        Unknown = 0,
        /// <summary>Create new items.</summary>
        Create,
        /// <summary>Delete items.</summary>
        Delete,
        /// <summary>Retrieve items.</summary>
        Get,
        /// <summary>Update items.</summary>
        Update,
        /// <summary>Validate payment profile.</summary>
        Validate
    }
}
