/*
 * Session identifier and memory figures in megabytes for the running app, carried on a request
 * through CallRequest.AppContext.
 */
namespace ValreLin.MessageObjects
{
    internal class AppContext
    {
        public string SessionGuid;

        public double ApplicationCurrentMemoryUsageMb { get; set; }
        public double ApplicationMemoryUsageLimitMb { get; set; }
        public double ApplicationPeakMemoryUsageMb { get; set; }
    }
}
