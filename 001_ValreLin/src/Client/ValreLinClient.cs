/*
 * Gathers app, device and network details into a CallRequest, posts it gzipped to the ValreLin
 * service, and turns the JSON answer into events. The four lifecycle calls go to the
 * _AppUsageTracker instance, while most counts and times in the request come from
 * AppUsageTracker's static members. ServiceRequest only starts the post.
 * HttpClientOnDownloadCompleted runs when it completes and raises CallOnlineSuccess first, then
 * PromoteVersionUpdate and ShowSalesPromotion as the answer asks. ToConnectionType reduces the NIC
 * snapshot to the coarse connection type that the request carries.
 */
using System;
using System.Globalization;
using Framework;
using Framework.Base;
using Framework.Extension;
using Framework.Internet;
using Framework.Net;
using ValreLin.Internal;
using ValreLin.MessageObjects;

namespace ValreLin.Client
{
    /// <summary>
    /// The app's link to the ValreLin service: reports the app's life to AppUsageTracker and sends
    /// the service request. The events are raised on the thread that completes the HTTP call.
    /// </summary>
    public class ValreLinClient
    {
        #region Fields...

        /// <summary>
        /// The setting is read on every ServiceRequest, so a changed address applies to the next
        /// call. DefaultServiceAddress is the fallback passed with it.
        /// </summary>
        private const string ServiceAddressQualifier = "ValreLin_ServiceAddress";
        private const string DefaultServiceAddress = "http://api.valrelin.example/ValreLin/Call";

        /// <summary>
        /// Only this instance receives the lifecycle calls, and ServiceRequest reads IsFirstStart
        /// from it.
        /// </summary>
        private readonly AppUsageTracker _AppUsageTracker = new AppUsageTracker();

        #endregion

        #region Events...

        public event CallOnlineSuccess CallOnlineSuccess;
        public event PromoteVersionUpdate PromoteVersionUpdate;
        public event ShowSalesPromotion ShowSalesPromotion;

        #endregion

        #region Usage...

        /// <summary>
        /// Reads the static count on AppUsageTracker, not the instance. This is the same value the
        /// request sends as LaunchCount.
        /// </summary>
        public int LaunchCount { get { return AppUsageTracker.LaunchCount; } }

        public void Created() { _AppUsageTracker.Created(); }

        public void Activated() { _AppUsageTracker.Activated(); }

        public void Deactivated() { _AppUsageTracker.Deactivated(); }

        public void Closing() { _AppUsageTracker.Closing(); }

        #endregion

        #region Request...

        /// <summary>
        /// Posts the gzipped request to the service address (setting ValreLin_ServiceAddress) and
        /// raises the events its answer asks for. A failed call raises nothing and is logged.
        /// </summary>
        public void ServiceRequest(RequestSettings a_RequestSettings)
        {
            // Read once, so InternetSource and every network field in the request describe the
            // same snapshot.
            var l_Nics = NicInfo.GetNics();
            // Culture carries the full culture name, such as de-DE, while Language carries only
            // the two-letter UI language, such as de, so the two can differ.
            var l_Request = new CallRequest
            {
                FirstStart = _AppUsageTracker.IsFirstStart,
                FirstStartTimeUtc = AppUsageTracker.FirstStartTime.Value.ToUniversalTime(),
                AccountKey = a_RequestSettings.AccountKey,
                AppKey = a_RequestSettings.AppKey,
                AppVersion = a_RequestSettings.AppVersion,
                Platform = Platform.Android,
                Culture = CultureInfo.CurrentCulture.Name,
                Language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
                LocalDateTimeUtc = DateTime.UtcNow,
                UsageTime = AppUsageTracker.TotalActiveTime,
                DeviceUniqueId = PhoneInfo.GetDeviceUniqueId(),
                UserUniqueId = PhoneInfo.GetUserId(),
                LaunchCount = AppUsageTracker.LaunchCount,
                ActivateCount = AppUsageTracker.ActivateCount,
                ResolutionWidth = FragmentActivityBase.ScreenSize.Width,
                ResolutionHeight = FragmentActivityBase.ScreenSize.Height,
                OwnIpReverseDnsLookup = a_RequestSettings.OwnIpDnsLookup,
                PlatformInfo = new PlatformInfo { OsVersion = Android.OS.Build.VERSION.Release, RuntimeVersion = Environment.Version.ToString() },
                DeviceInfo = new DeviceInfo { ProcessorCount = PhoneInfo.GetProcessorCount() },
                NetworkInfo = new NetworkInfo
                {
                    InternetSource = ToConnectionType(l_Nics),
                    WifiName = l_Nics.WirelessInterfaceName,
                    WifiBandwidthInKiloBit = l_Nics.WirelessBandwidthInKiloBit,
                    MobileInterfaceName = l_Nics.MobileInterfaceName,
                    MobileInterfaceDescription = l_Nics.MobileInterfaceDescription,
                    MobileOperator = l_Nics.MobileOperator,
                    MobileSubType = l_Nics.MobileSubType,
                    MobileBandwidthInKiloBit = l_Nics.MobileBandwidthInKiloBit,
                },
            };

            // A new HttpClient is created on each call, so every ServiceRequest gets its own
            // subscription and raises its own events.
            var l_HttpClient = new HttpClient { WebAdress = AppSettingsBase.GetOrSetDefault(ServiceAddressQualifier, DefaultServiceAddress) };
            l_HttpClient.DownloadCompleted += HttpClientOnDownloadCompleted;
            // The handler is attached before the post begins, so an early completion is not
            // missed. The method returns at once.
            l_HttpClient.BinaryResultPostBegin(RequestEncoder.Create(l_Request).GzipCompress());
        }

        private void HttpClientOnDownloadCompleted(object a_Sender, DownloadCompletedEventArgs a_Args)
        {
            // A failure only writes a log line, and none of the three events fires.
            if (!a_Args.Success)
            {
                Lib.Log("ValreLin", "Service call failed: " + a_Args.StatusCode + " " + a_Args.StatusMessage);
                return;
            }

            CallResponse l_Response;
            try
            {
                // Only the first binary result is read, parsed as JSON.
                l_Response = a_Args.BinaryResultList[0].DeserializeJson<CallResponse>();
            }
            catch (Exception l_Exception)
            {
                // Thrown on, it would reach HttpClient's response handler, which reports the call
                // again as failed.
                Lib.Log("ValreLin", "Service answer unreadable: " + l_Exception.Message);
                return;
            }

            // Fires for every readable answer, before either offer, even when the answer asks for
            // nothing more.
            if (CallOnlineSuccess != null)
                CallOnlineSuccess();
            // A null or empty VersionUpdate raises nothing. A value such as "2.1" is passed to the
            // handler unchanged.
            if (l_Response.VersionUpdate.IsNotNullOrEmpty() && PromoteVersionUpdate != null)
                PromoteVersionUpdate(l_Response.VersionUpdate);
            if (l_Response.SalesPromotion && ShowSalesPromotion != null)
                ShowSalesPromotion();
        }

        private static InternetConnectionType ToConnectionType(NicConfig a_Nics)
        {
            // Wireless is checked first, so mobile details never matter when the source is
            // wireless.
            if (a_Nics.InternetSource == NicType.Wireless)
                return InternetConnectionType.Wifi;
            // Any source other than Wireless or Mobile maps to Unknown.
            if (a_Nics.InternetSource != NicType.Mobile)
                return InternetConnectionType.Unknown;
            if (a_Nics.MobileTechnology == MobileTechnology.Mobile_4G)
                return InternetConnectionType.G4;
            // Only 4G and 2G are named. Every other mobile technology, including an unknown one,
            // becomes G3.
            return a_Nics.MobileTechnology == MobileTechnology.Mobile_2G ? InternetConnectionType.G2 : InternetConnectionType.G3;
        }

        #endregion
    }
}
