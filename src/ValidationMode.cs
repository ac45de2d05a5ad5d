namespace BraneLia.CimLib {
    /// <summary>Validation modes used when saving profiles.</summary>
    public enum ValidationMode : int {
        /// <summary>Unknown mode.</summary>
        Unknown = 0,
        /// <summary>Test mode validation.</summary>
        testMode = 1,
        /// <summary>Live mode validation.</summary>
        liveMode = 2,
        /// <summary>No validation.</summary>
        None = 3,
    }
}
