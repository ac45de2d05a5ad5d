namespace BraneLia.CimLib {
    /// <summary>Handler called when populating from the gateway is completed.</summary>
    public delegate void PopulateCompletedEventHandler(object sender, PopulateCompletedEventArgs args);
}
