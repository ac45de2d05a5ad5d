namespace BraneLia.CimLib {
    /// <summary>Methods of populating objects from the gateway.</summary>
    public enum PopulateFromGatewayMethod : int {
        /// <summary>Unknown method.</summary>
        Unknown = 0,
        /// <summary>Populate immediately.</summary>
        Immediate = 1,
        /// <summary>Populate when first needed.</summary>
        LazyLoad = 2,
    }
}
