/*
 * OS and runtime version strings; CallRequest.GetDebugInfo reads OsVersion.
 */
namespace ValreLin.MessageObjects
{
    internal class PlatformInfo
    {
        public string OsVersion { get; set; }
        public string RuntimeVersion { get; set; }
    }
}
