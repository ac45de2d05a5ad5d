namespace BraneLia.CimLib {
    /// <summary>Load states of CIM objects.</summary>
    public enum CimObjectLoadState : int {
        /// <summary>Empty object.</summary>
        Empty = 0,
        /// <summary>New and modified, not yet on the gateway.</summary>
        NewModified = 1,
        /// <summary>Only the id is known from the gateway.</summary>
        LiveIdOnly = 2,
        /// <summary>In sync with the gateway.</summary>
        LiveInSync = 3,
        /// <summary>On the gateway and locally modified.</summary>
        LiveModified = 4,
        /// <summary>Deleted.</summary>
        Deleted = 5,
        /// <summary>Error state.</summary>
        Error = 6,
    }
}
