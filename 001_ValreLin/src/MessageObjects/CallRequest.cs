/*
 * Flat request message gathering app, user, device, platform, location, network, exception and
 * email details into one object. Plain properties with no attributes or checks, so every member
 * may be unset: strings and nested objects start null, counts start at zero and flags start false.
 * GetDebugInfo builds a one-line text summary from a few of the string fields.
 */
using System;
using ValreLin.MessageObjects;
using Framework.Extension;

namespace ValreLin.MessageObjects
{
    internal class CallRequest
    {
        public bool FirstStart { get; set; }
        public DateTime FirstStartTimeUtc { get; set; }
        public string AccountKey { get; set; }
        public string AppKey { get; set; }
        public string AppVersion { get; set; }
        public string Platform { get; set; }
        public string Culture { get; set; }
        public string Language { get; set; }
        public DateTime LocalDateTimeUtc { get; set; }
        public bool IsTrial { get; set; }
        public TimeSpan InitializationTime { get; set; }
        public TimeSpan UsageTime { get; set; }
        public string DeviceUniqueId { get; set; }
        public string UserUniqueId { get; set; }
        public int LaunchCount { get; set; }
        public int ActivateCount { get; set; }
        /// <summary>
        /// Raw key bytes travel with the request; nothing in this class fills or checks them.
        /// </summary>
        public byte[] ResponseEncryptionKey { get; set; }
        public int ResolutionWidth { get; set; }
        public int ResolutionHeight { get; set; }
        public bool OwnIpReverseDnsLookup { get; set; }
        public bool GetTimeTrialFirstInstallDate { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        public AppContext AppContext { get; set; }
        public PlatformInfo PlatformInfo { get; set; }
        public GeoInfo GeoInfo { get; set; }
        public NetworkInfo NetworkInfo { get; set; }
        public ExceptionLog ExceptionLog { get; set; }
        public EmailSend EmailSend { get; set; }
        public string AppDataKey { get; set; }
        public string AppSettingCommits { get; set; }

        /// <summary>
        /// Joins the fields as "Name: value; " pairs, and ToStringIfNotNullElseEmpty lets a null
        /// string become empty text. PlatformInfo is dereferenced directly, so it must be set
        /// before this is called, unlike the other values shown.
        /// </summary>
        public string GetDebugInfo()
        {
            return "AppKey: " + AppKey.ToStringIfNotNullElseEmpty() + "; AppVersion: " +
                   AppVersion.ToStringIfNotNullElseEmpty() + "; Os: " +
                   PlatformInfo.OsVersion.ToStringIfNotNullElseEmpty() + "; Platform: " + 
                   Platform.ToStringIfNotNullElseEmpty() + "; Culture: " +
                   Culture.ToStringIfNotNullElseEmpty() + "; Language: " +
                   Language.ToStringIfNotNullElseEmpty() + "; DeviceUniqueId: " +
                   DeviceUniqueId.ToStringIfNotNullElseEmpty() + "; UserUniqueId: " +
                   UserUniqueId.ToStringIfNotNullElseEmpty();
        }
    }
}
