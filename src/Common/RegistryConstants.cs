namespace BraneLia.CimLib.Common {
    /// <summary>
    /// Registry constants found on Windows
    /// </summary>
    static class RegistryConstants {
        /// <summary>Registry key used by CIM Lib.</summary>
        internal const string ICimLibRegistryKey = @"Software\BraneLia\CimLib";
    }
}
