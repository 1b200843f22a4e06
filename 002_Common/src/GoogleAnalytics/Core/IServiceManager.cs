namespace GoogleAnalytics.Core
{
    /// <summary>
    /// Stand alone not platform specific service manager implement this interface
    /// </summary>
    public interface IServiceManager
    {
        string UserAgent { get; set; }
        /// <summary>
        /// Takes one Payload per call and returns nothing, so failures can surface only as
        /// exceptions.
        /// </summary>
        void SendPayload(Payload payload);
    }
}
