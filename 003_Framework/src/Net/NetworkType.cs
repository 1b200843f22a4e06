/*
 * Classifies the current data connection and holds a reference table of cellular technologies.
 * NetworkType.Get checks the active network first, then Wi-Fi, then infers the mobile generation
 * from the mobile subtype name by ordered, case-insensitive substring tests, falling back to the
 * telephony network type only when no test matches. MobileInfoDataItem and MobileInfoData describe
 * each cellular technology with its generation, a search string and a peak bandwidth both as text
 * and in bits per second. Get reads its connectivity manager through GlobalObjects and its other
 * services through AndroidGlobal, so the global context must be set first.
 */
using Android.Content;
using Android.Telephony;
using Android.Net;
using Android.Net.Wifi;
using MobileSubType = ValreLin.MessageObjects.MobileSubType;

namespace Framework.Net
{
    /// <summary>
    /// Stateless classifier; Get queries the system services afresh on every call and caches
    /// nothing.
    /// </summary>
    public class NetworkType
    {

        public static NetworkTypes Get()
        {
            // GlobalObjects.CurrentContext is null until SetGlobalObjects runs, and this line then
            // throws a NullReferenceException.
            ConnectivityManager cm = (ConnectivityManager)GlobalObjects.CurrentContext.GetSystemService(Context.ConnectivityService);

            NetworkInfo activeNetworkInfo = cm.ActiveNetworkInfo;
            // Only a fully connected active network counts; a network that is still connecting
            // returns NotConnected here.
            if (activeNetworkInfo == null || !activeNetworkInfo.IsConnected)
            {
                return NetworkTypes.NotConnected;
            }


            NetworkInfo wifiNetInfo =  cm.GetNetworkInfo(ConnectivityType.Wifi);
            // Wi-Fi is tested before mobile, so when both report connected the result is Wifi.
            if (wifiNetInfo != null && wifiNetInfo.IsConnected)
            {
                // Wifi is connected
                WifiManager wifi = ((WifiManager) AndroidGlobal.Context.GetSystemService(Context.WifiService));
                int linkSpeed = wifi.ConnectionInfo.LinkSpeed;
                string linkSpeedUnits = WifiInfo.LinkSpeedUnits;
                string ssid = wifi.ConnectionInfo.SSID;
                int ipAddress = wifi.DhcpInfo.IpAddress;
                var description = wifiNetInfo.GetDetailedState();
                return NetworkTypes.Wifi;
            }

            // GetNetworkInfo can return null, which is why every later use of mobileNetInfo is
            // guarded.
            NetworkInfo mobileNetInfo = cm.GetNetworkInfo(ConnectivityType.Mobile);
            var mobileDescription = mobileNetInfo != null ? mobileNetInfo.GetDetailedState() : null;

            // The telephony manager is used only in the final fallback switch.
            TelephonyManager telephonyManager = (TelephonyManager) AndroidGlobal.Context.GetSystemService(Context.TelephonyService);

            // http://developer.android.com/reference/android/net/NetworkInfo.html#getSubtypeName()
            // http://developer.android.com/reference/android/telephony/TelephonyManager.html#getNetworkType()


            var subTypeName = mobileNetInfo != null ? mobileNetInfo.SubtypeName : null;
            // A null subtype name skips the substring tests entirely and goes straight to the
            // telephony fallback.
            if (subTypeName != null)
            {
                // Matching is ordinal and case-insensitive, so "lte" or "Lte" match the same as
                // "LTE".
                var caseIgnore = System.StringComparison.OrdinalIgnoreCase;
                // Tests run in order, the first hit wins, and they look for substrings rather than
                // whole names: "WCDMA" contains "CDMA" and returns Mobile3G at the CDMA test, and
                // "HSPA+" contains "HSPA" and returns Mobile3G at the HSPA test.
                if (subTypeName.IndexOf("EDGE", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile2G;
                }
                if (subTypeName.IndexOf("GPRS", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile2G;
                }
                // Any name containing CDMA and neither EDGE nor GPRS returns Mobile3G here, so the
                // later 4G and LTE tests are never reached for it.
                if (subTypeName.IndexOf("CDMA", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile3G;
                }
                if (subTypeName.IndexOf("HSDPA", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile3G;
                }
                // HSDPA and HSUPA do not contain the letters HSPA in a row, so they reach their
                // own tests; both still give Mobile3G.
                if (subTypeName.IndexOf("HSPA", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile3G;
                }
                if (subTypeName.IndexOf("HSUPA", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile3G;
                }
                if (subTypeName.IndexOf("UMTS", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile3G;
                }

                // 4G and LTE are tested last, so a name holding an earlier marker as well, such as
                // "UMTS/LTE", is classed by the earlier one, here Mobile3G.
                if (subTypeName.IndexOf("4G", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile4G;
                }
                if (subTypeName.IndexOf("LTE", caseIgnore) != -1)
                {
                    return NetworkTypes.Mobile4G;
                }
            }

            // Reached when the subtype name is null or matches no marker; the telephony type is
            // used only while the mobile network itself reports connected.
            if (mobileNetInfo != null && mobileNetInfo.IsConnected)
            {
                // Check network type mentioned at: https://developer.android.com/reference/android/telephony/TelephonyManager.html
                switch (telephonyManager.NetworkType)
                {
                    // Only the listed 3G and 2G types are mapped; any other type, LTE included,
                    // leaves the switch and yields ConnectedButUnknown.
                    case Android.Telephony.NetworkType.Umts:
                    case Android.Telephony.NetworkType.Evdo0:
                    case Android.Telephony.NetworkType.EvdoA:
                    case Android.Telephony.NetworkType.OneXrtt:
                    case Android.Telephony.NetworkType.Hsdpa:
                    case Android.Telephony.NetworkType.Hsupa:
                    case Android.Telephony.NetworkType.Hspa:
                        return NetworkTypes.Mobile3G;
                    // Here Cdma maps to Mobile2G, whereas the substring path above maps a name
                    // containing CDMA to Mobile3G.
                    case Android.Telephony.NetworkType.Gprs:
                    case Android.Telephony.NetworkType.Edge:
                    case Android.Telephony.NetworkType.Cdma:
                    case Android.Telephony.NetworkType.Iden:
                        return NetworkTypes.Mobile2G;
                }
            }

            // Returned when the active network is connected but is not connected Wi-Fi, its
            // subtype name matched no marker, and the mobile network is either not connected or of
            // an unmapped type.
            return NetworkTypes.ConnectedButUnknown;
        }
    }

    /// <summary>
    /// One row of the cellular reference table, holding a technology's generation and subtype,
    /// display title, search string, peak bandwidth as text and as bits per second, and an English
    /// description.
    /// </summary>
    public class MobileInfoDataItem
    {
        /// <summary>
        /// String fields start empty rather than null, so a partly filled item reads as empty text.
        /// </summary>
        public string Title = string.Empty;
        public string SearchQualifier = string.Empty;
        /// <summary>
        /// Uses its own Mobile_2G, Mobile_3G and Mobile_4G values, separate from the NetworkTypes
        /// values that Get returns.
        /// </summary>
        public MobileTechnology MobileTechnology;
        public MobileSubType MobileSubType;
        public string MaxBandwidth = string.Empty;
        /// <summary>
        /// Bits per second matching MaxBandwidth with 1 kbit taken as 1000 bits: "384 kbit" is
        /// stored as 384000 and "84000 kbit" as 84000000; the largest value, 93000000, fits easily
        /// in an int.
        /// </summary>
        public int MaxBandwidthBps = 0;
        public string Description_En = string.Empty;

        public MobileInfoDataItem()
        {
        }
    }

    /// <summary>
    /// Each MobileInfoData instance builds its own copy of the table through the field initializer,
    /// so changing one instance's list does not affect another.
    /// </summary>
    public class MobileInfoData
    {
        /// <summary>
        /// Eighteen rows grouped by generation, with five 2G, ten 3G and three 4G; rows within a
        /// group are not sorted by bandwidth, e.g. UMTS at 480000 follows 3G at 2000000.
        /// </summary>
        public System.Collections.Generic.List<MobileInfoDataItem> MobileInfoDataList = new System.Collections.Generic.List<MobileInfoDataItem>
                                                                                            {
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_IDEN  , MobileTechnology = MobileTechnology.Mobile_2G, Title = "iDEN"      , SearchQualifier = "IDEN"    , MaxBandwidth = "10 kbit"  , MaxBandwidthBps = 10000   , Description_En = "Integrated Digital Enhanced Network"     },
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_CDMA  , MobileTechnology = MobileTechnology.Mobile_2G, Title = "CDMA"      , SearchQualifier = "----"    , MaxBandwidth = "144 kbit" , MaxBandwidthBps = 144000  , Description_En = "Code Division Multiple Access"              },
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_1XRTT , MobileTechnology = MobileTechnology.Mobile_2G, Title = "CDMA - 1xRTT" , SearchQualifier = "1xRTT"   , MaxBandwidth = "153 kbit" , MaxBandwidthBps = 153000  , Description_En = "Radio Transmission Technology"             }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_GPRS  , MobileTechnology = MobileTechnology.Mobile_2G, Title = "GPRS"      , SearchQualifier = "GPRS"    , MaxBandwidth = "384 kbit" , MaxBandwidthBps = 384000  , Description_En = "General Packet Radio Service"            }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EDGE  , MobileTechnology = MobileTechnology.Mobile_2G, Title = "EDGE"      , SearchQualifier = "EDGE"    , MaxBandwidth = "384 kbit" , MaxBandwidthBps = 384000  , Description_En = "Enhanced Data rates for GSM Evolution"     }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_WCDMA , MobileTechnology = MobileTechnology.Mobile_3G, Title = "WCDMA"     , SearchQualifier = "WCDMA"   , MaxBandwidth = "2000 kbit", MaxBandwidthBps = 2000000 , Description_En = "Wideband Code Division Multiple Access"      }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_3G    , MobileTechnology = MobileTechnology.Mobile_3G, Title = "3G"        , SearchQualifier = "3G"      , MaxBandwidth = "2000 kbit", MaxBandwidthBps = 2000000 , Description_En = "Third Generation"                         }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_UMTS  , MobileTechnology = MobileTechnology.Mobile_3G, Title = "UMTS"      , SearchQualifier = "UMTS"    , MaxBandwidth = "480 kbit" , MaxBandwidthBps = 480000  , Description_En = "Universal Mobile Telecommunication Service" }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EVDO  , MobileTechnology = MobileTechnology.Mobile_3G, Title = "EvDo rev. 0" , SearchQualifier = "EvDo rev. 0", MaxBandwidth = "2400 kbit", MaxBandwidthBps = 2400000 , Description_En = "Evolution Data Only revision 0"          }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EVDV  , MobileTechnology = MobileTechnology.Mobile_3G, Title = "EV-DV"     , SearchQualifier = "EVDV"    , MaxBandwidth = "3100 kbit", MaxBandwidthBps = 3100000 , Description_En = "Evolution Data and Voice"                   }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EVDOA , MobileTechnology = MobileTechnology.Mobile_3G, Title = "EvDo rev. A" , SearchQualifier = "EvDo rev. A", MaxBandwidth = "3100 kbit", MaxBandwidthBps = 3100000 , Description_En = "Evolution Data Only revision A"          }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_HSPAPlus, MobileTechnology = MobileTechnology.Mobile_3G, Title = "HSPA+"     , SearchQualifier = "HSPA+"   , MaxBandwidth = "84000 kbit", MaxBandwidthBps = 84000000, Description_En = "Evolved High Speed Packet Access"           }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_HSPA  , MobileTechnology = MobileTechnology.Mobile_3G, Title = "HSPA"      , SearchQualifier = "HSPA"    , MaxBandwidth = "3600 kbit", MaxBandwidthBps = 3600000 , Description_En = "High Speed Packet Access "               }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_HSDPA , MobileTechnology = MobileTechnology.Mobile_3G, Title = "HSDPA"     , SearchQualifier = "HSDPA"   , MaxBandwidth = "57600 kbit", MaxBandwidthBps = 57600000, Description_En = "High Speed Downlink Packet Access"         }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_HSUPA , MobileTechnology = MobileTechnology.Mobile_3G, Title = "HSUPA"     , SearchQualifier = "HSUPA"   , MaxBandwidth = "57600 kbit", MaxBandwidthBps = 57600000, Description_En = "High Speed Uplink Packet Access"           }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_LTE   , MobileTechnology = MobileTechnology.Mobile_4G, Title = "LTE"       , SearchQualifier = "LTE"     , MaxBandwidth = "75000 kbit", MaxBandwidthBps = 75000000, Description_En = "Long Term Evolution"                      }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EVDOB , MobileTechnology = MobileTechnology.Mobile_4G, Title = "EvDo rev. B" , SearchQualifier = "EvDo rev. B", MaxBandwidth = "93000 kbit", MaxBandwidthBps = 93000000, Description_En = "Evolution Data Only revision B"          }, 
                                                                                                new MobileInfoDataItem() { MobileSubType = MobileSubType.Cellular_EHRPD , MobileTechnology = MobileTechnology.Mobile_4G, Title = "eHRPD"     , SearchQualifier = "eHRPD"   , MaxBandwidth = "93000 kbit", MaxBandwidthBps = 93000000, Description_En = "Enhanced High Rate Packet Data"           }
                                                                                            };
    }
}
