namespace NetCheck.Andro
{
    /// <summary>
    /// Indicate the internet service type. 
    /// </summary>
    public enum InternetSource
    {
        NotConnected,   // default (0)
        Wifi,
        Mobile
    }

    /// <summary>
    /// Indicate the device connectivity state.
    /// </summary>
    public enum DeviceStatus
    {
        NotAvail,       // default (0)
        /// <summary>
        /// Declared order runs from no network toward a usable link, so the members read as
        /// increasing progress.
        /// </summary>
        AvailButNotConnected,
        Connecting,
        Connected
    }

    /// <summary>
    /// Indicate if, and how, some important indicator has changed.
    /// </summary>
    public enum ChangeStatus
    {
        /// <summary>
        /// NoChange is the zero default, so an unset ChangeStatus reads as no change.
        /// </summary>
        NoChange,           // default (0)
        BasicChange,
        ServiceChange
    }
}
