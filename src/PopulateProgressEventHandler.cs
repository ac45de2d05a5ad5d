namespace BraneLia.CimLib {
    /// <summary>Handler called to report progress of populating from the gateway.</summary>
    public delegate void PopulateProgressEventHandler(object sender, PopulateProgressEventArgs args);
}
