/*
 * Source:
 * - Android: http://developer.android.com/reference/android/net/ConnectivityManager.html
 *            http://developer.android.com/reference/android/net/Network.html
 *            http://developer.android.com/reference/android/net/NetworkInfo.html
 */

using System;
using System.Threading;
using Android.Net;
using MobileSubType = ValreLin.MessageObjects.MobileSubType;

namespace Framework.Net
{
    /// <summary>
    /// Handlers receive NicInfo's live current snapshot, which later checks overwrite in place.
    /// </summary>
    public delegate void NicConfigChanged(NicConfig nicConfig);

    /// <summary>
    /// Raised with the new source only when it differs from the previous snapshot's source.
    /// </summary>
    public delegate void InternetSourceChanged(NicType a_InternetSource);

    /// <summary>
    /// Raised only when the source stays Mobile across two checks and the technology, sub-type or
    /// bandwidth differs; the arguments are the new values.
    /// </summary>
    public delegate void MobileParameterChanged(int a_MobileBandwidthInKiloBit, MobileTechnology a_MobileTechnology, MobileSubType a_MobileSubType);

    /// <summary>
    /// Watches network state on a background thread. Each pass takes a GetNics snapshot, compares
    /// it with the stored one, raises events for whatever changed, copies the new values in, and
    /// then waits. StartCheck, StopCheck and TriggerRecheck steer the loop through shared flags and
    /// an AutoResetEvent.
    /// </summary>
    public class NicInfo
    {
        /// <summary>
        /// Kept as one object across checks and updated in place, so references obtained from
        /// CurrentNicConfig or OnNicConfigChanged follow later changes until ResetCurrentCheck
        /// replaces the object.
        /// </summary>
        private NicConfig _NicConfigCurrent;
        /// <summary>
        /// Non-null while a loop thread runs; the thread clears it on exit, which lets StartCheck
        /// start a new one.
        /// </summary>
        private Thread _CheckThread;
        /// <summary>
        /// Set only for the duration of GetNics inside CheckConfiguration.
        /// </summary>
        private bool _IsChecking;
        /// <summary>
        /// The loop reads this at the top of each pass.
        /// </summary>
        private bool _StopCheck;
        /// <summary>
        /// Created together with each new thread and signaled only through TriggerRecheck; the loop
        /// waits on it while a connection exists.
        /// </summary>
        private AutoResetEvent _AutoResetEvent;
        /// <summary>
        /// Read by the loop right after each check; when true, the loop ends.
        /// </summary>
        private bool _IsOneTimeCheck;

        public event NicConfigChanged OnNicConfigChanged;

        public event InternetSourceChanged OnInternetSourceChanged;

        public event MobileParameterChanged OnMobileParameterChanged;

        /// <summary>
        /// OnNetCheckComplete receives true and true when the new snapshot has a source, false and
        /// false otherwise, then null and this NicInfo.
        /// </summary>
        public event NetCheckComplete OnNetCheckComplete;

        public event NetCheckStart OnNetCheckStart;

        /// <summary>
        /// Passed to CopyAndReportChange on each change; when null, per-item changes go unreported.
        /// </summary>
        public NicConfigItemChange NicConfigItemChange
        {
            get;
            set;
        }

        public bool IsChecking
        {
            get { return _IsChecking; }
        }

        /// <summary>
        /// Reflects the last completed check, or the initial NicConfig before the first check.
        /// </summary>
        public bool HasInternetConnection
        {
            get { return _NicConfigCurrent.InternetSource != NicType.Unknown; }
        }

        public NicConfig CurrentNicConfig
        {
            get { return _NicConfigCurrent; }
        }

        public NicInfo()
        {
            _NicConfigCurrent = new NicConfig();
        }

        /// <summary>
        /// Runs on the thread created by StartCheck. Each pass checks once, then either polls again
        /// or blocks until signaled. The loop ends on the stop flag or after a one-time check.
        /// </summary>
        public void CheckThread()
        {
            while (!_StopCheck)
            {
                // Waits in 500 ms steps while _IsChecking is set, so two checks never overlap.
                while (_IsChecking) // wait to finish
                {
                    Thread.Sleep(500);
                }

                if (!_IsChecking)
                {
                    CheckConfiguration();
                    if (_IsOneTimeCheck)
                    {
                        // A one-time check ends the thread; _CheckThread is cleared below, so a
                        // later StartCheck starts a new one.
                        break;
                    }
                }
                // With no connection the loop checks again after about 6 seconds (1 s plus 5 s);
                // with a connection it blocks until signaled.
                Thread.Sleep(1000);

                if (_NicConfigCurrent.InternetSource == NicType.Unknown)
                {
                    Thread.Sleep(5000);
                }
                else
                {
                    // Woken by StartCheck, StopCheck or an address change. A signal sent during
                    // the preceding check is still pending, so this call returns at once.
                    _AutoResetEvent.WaitOne();
                }
            }
            _CheckThread = null;
        }

        /// <summary>
        /// Replaces the stored snapshot with a fresh NicConfig. The next check compares against
        /// default values and reports every property that differs from them, and objects obtained
        /// earlier from CurrentNicConfig stop receiving updates.
        /// </summary>
        public void ResetCurrentCheck()
        {
            _NicConfigCurrent = new NicConfig();
        }

        public void StartCheckOnce()
        {
            StartCheck(true);
        }

        /// <summary>
        /// The first call, or the first after the thread ended, creates the event and the thread;
        /// later calls only signal a recheck.
        /// </summary>
        public void StartCheck(bool a_IsOneTimeCheck = false)
        {
            _IsOneTimeCheck = a_IsOneTimeCheck;
            _StopCheck = false;
            // With a thread already running, the new one-time flag takes effect after the next
            // check; calling StartCheckOnce on a continuous loop therefore ends it after one more
            // pass.
            if (_CheckThread == null)
            {
                _AutoResetEvent = new AutoResetEvent(false);
                _CheckThread = new Thread(CheckThread);
                _CheckThread.Start();
            }
            else
            {
                TriggerRecheck();
            }
        }

        public void StopCheck()
        {
            // Without a thread only the flag is set, and the next StartCheck clears it again.
            _StopCheck = true;
            if (_CheckThread != null)
            {
                // The signal wakes a loop blocked in WaitOne so it sees the flag; a loop in its
                // 5-second sleep sees the flag when the sleep ends.
                TriggerRecheck();
            }
        }

        /// <summary>
        /// Signals from a pool thread after an optional delay. A signal sent while a check is
        /// running stays set, so the loop checks again after it.
        /// </summary>
        private void TriggerRecheck(int a_Milliseconds = 0)
        {
            ThreadPool.QueueUserWorkItem(a_State =>
            {
                Thread.Sleep(a_Milliseconds);
                // Reads the field when the work item runs, so it signals the event belonging to
                // whichever thread is current at that moment.
                _AutoResetEvent.Set();
            });
        }

        /// <summary>
        /// Builds a fresh snapshot from the Android connectivity, Wi-Fi and telephony services. It
        /// sets only the Wi-Fi, mobile and source properties; the DNS and Ethernet properties stay
        /// at their defaults, with an empty name list. InternetSource starts as Unknown and is
        /// replaced only if an interface is connected or connecting.
        /// </summary>
        public static NicConfig GetNics()
        {
            NicConfig nicConfig = new NicConfig
            {
                InternetSource = NicType.Unknown
            };

            ConnectivityManager connectivityManager = (ConnectivityManager) AndroidGlobal.Context.GetSystemService(Android.Content.Context.ConnectivityService);

            NetworkInfo networkInfoWifi = connectivityManager.GetNetworkInfo(ConnectivityType.Wifi);

            // IsAvailable sets the availability flag and details; InternetSource is decided
            // separately below from IsConnectedOrConnecting.
            if (networkInfoWifi != null && networkInfoWifi.IsAvailable)
            {
                nicConfig.WirelessAvailable = true;

                Android.Net.Wifi.WifiManager wifiManager = (Android.Net.Wifi.WifiManager) AndroidGlobal.Context.GetSystemService(Android.Content.Context.WifiService);

                var linkSpeed = wifiManager.ConnectionInfo.LinkSpeed; // Mbps
                // For example, a 65 Mbps link gives 65000.
                nicConfig.WirelessBandwidthInKiloBit = linkSpeed * 1000;

                // The SSID of the current Wi-Fi connection serves as the wireless interface name.
                nicConfig.WirelessInterfaceName = wifiManager.ConnectionInfo.SSID;
            }

            NetworkInfo networkInfoMobile = connectivityManager.GetNetworkInfo(ConnectivityType.Mobile);

            if (networkInfoMobile != null && networkInfoMobile.IsAvailable)
            {
                Android.Telephony.TelephonyManager telephonyManager = (Android.Telephony.TelephonyManager) AndroidGlobal.Context.GetSystemService(Android.Content.Context.TelephonyService);

                nicConfig.MobileOperator = telephonyManager.NetworkOperatorName;
                nicConfig.MobileInterfaceName = telephonyManager.SimOperatorName;
                nicConfig.MobileInterfaceDescription = networkInfoMobile.SubtypeName;
                // 3G unless the network type below says otherwise.
                nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;

                // Network types not listed keep Mobile_3G and the default sub-type, and Cdma
                // changes only the technology; for example, Hsdpa gives Mobile_3G with
                // Cellular_HSPA.
                switch (telephonyManager.NetworkType)
                {
                    case Android.Telephony.NetworkType.Cdma:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_2G;
                        break;
                    case Android.Telephony.NetworkType.Edge:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_2G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_EDGE;
                        break;
                    case Android.Telephony.NetworkType.Evdo0:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_EVDO;
                        break;
                    case Android.Telephony.NetworkType.EvdoA:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_EVDO;
                        break;
                    case Android.Telephony.NetworkType.Gprs:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_2G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_GPRS;
                        break;
                    case Android.Telephony.NetworkType.Hsupa:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_HSPA;
                        break;
                    case Android.Telephony.NetworkType.Hsdpa:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_HSPA;
                        break;
                    case Android.Telephony.NetworkType.Hspa:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_HSPA;
                        break;
                    case Android.Telephony.NetworkType.OneXrtt:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_3G;
                        nicConfig.MobileSubType = MobileSubType.Cellular_1XRTT;
                        break;
                    case Android.Telephony.NetworkType.Iden:
                        nicConfig.MobileTechnology = MobileTechnology.Mobile_2G;
                        nicConfig.MobileSubType = MobileSubType.Unknown;
                        break;
                }

                nicConfig.MobileAvailable = true;

                // MMS, EDGE or GPRS are 2G whatever the network type said.
                if (networkInfoMobile.Subtype == ConnectivityType.MobileMms || networkInfoMobile.SubtypeName == "EDGE" || networkInfoMobile.SubtypeName == "GPRS")
                {
                    nicConfig.MobileTechnology = MobileTechnology.Mobile_2G;
                }

                // A sub-type set from SubtypeName overrides the switch: NetworkType Hspa with
                // SubtypeName "EDGE" ends as Mobile_2G with Cellular_EDGE.
                if (networkInfoMobile.SubtypeName == "EDGE")
                {
                    nicConfig.MobileSubType = MobileSubType.Cellular_EDGE;
                }
                if (networkInfoMobile.SubtypeName == "GPRS")
                {
                    nicConfig.MobileSubType = MobileSubType.Cellular_GPRS;
                }
            }

            NetworkInfo networkInfoWimax = connectivityManager.GetNetworkInfo(ConnectivityType.Wimax);

            // WiMAX replaces any mobile technology set above with 4G but leaves the operator, name
            // and sub-type as they were.
            if (networkInfoWimax != null && networkInfoWimax.IsAvailable)
            {
                nicConfig.MobileAvailable = true;
                nicConfig.MobileTechnology = MobileTechnology.Mobile_4G;
            }

            // Later checks override earlier ones, so when both Wi-Fi and mobile or WiMAX are
            // connected or connecting, the source ends up as Mobile.
            if (networkInfoWifi != null && networkInfoWifi.IsConnectedOrConnecting)
            {
                nicConfig.InternetSource = NicType.Wireless;
            }

            if (networkInfoMobile != null && networkInfoMobile.IsConnectedOrConnecting)
            {
                nicConfig.InternetSource = NicType.Mobile;
            }

            if (networkInfoWimax != null && networkInfoWimax.IsConnectedOrConnecting)
            {
                nicConfig.InternetSource = NicType.Mobile;
            }
            return nicConfig;
        }

        /// <summary>
        /// Runs on the loop thread. It raises the start event, takes the snapshot, applies the
        /// changes, and then raises the complete event.
        /// </summary>
        private void CheckConfiguration()
        {
            _IsChecking = true;
            if (OnNetCheckStart != null)
            {
                OnNetCheckStart();
            }

            var nicConfigNext = GetNics();

            _IsChecking = false;
            // The new snapshot's values are copied into CurrentNicConfig before the complete
            // event fires, so handlers read the new state through CurrentNicConfig.
            NotifyConfigChangeIfAny(nicConfigNext);
            // The result flags depend only on the new snapshot's source, not on whether anything
            // changed.
            if (nicConfigNext.InternetSource != NicType.Unknown)
            {
                if (OnNetCheckComplete != null)
                {
                    OnNetCheckComplete(true, true, null, this);
                }
            }
            else
            {
                if (OnNetCheckComplete != null)
                {
                    OnNetCheckComplete(false, false, null, this);
                }
            }
        }

        /// <summary>
        /// Here _NicConfigCurrent still holds the earlier snapshot and the argument the new one.
        /// </summary>
        private void NotifyConfigChangeIfAny( NicConfig a_NicConfigNext)
        {
            // Equal snapshots raise nothing. Otherwise the order is: the source event, the
            // mobile-parameter event, per-item callbacks during the copy, and finally
            // OnNicConfigChanged.
            if (!_NicConfigCurrent.Equals(a_NicConfigNext))
            {
                if (_NicConfigCurrent.InternetSource != a_NicConfigNext.InternetSource)
                {
                    if (OnInternetSourceChanged != null)
                    {
                        OnInternetSourceChanged(a_NicConfigNext.InternetSource);
                    }
                }

                // For example, Mobile with 3G and HSPA followed by Mobile with 2G and EDGE raises
                // the mobile-parameter event, while Wi-Fi followed by Mobile raises only the
                // source event.
                if (_NicConfigCurrent.InternetSource == a_NicConfigNext.InternetSource && a_NicConfigNext.InternetSource == NicType.Mobile)
                {
                    if (_NicConfigCurrent.MobileTechnology != a_NicConfigNext.MobileTechnology
                        || _NicConfigCurrent.MobileSubType != a_NicConfigNext.MobileSubType
                        || _NicConfigCurrent.MobileBandwidthInKiloBit != a_NicConfigNext.MobileBandwidthInKiloBit)
                    {
                        if (OnMobileParameterChanged != null)
                        {
                            OnMobileParameterChanged(a_NicConfigNext.MobileBandwidthInKiloBit, a_NicConfigNext.MobileTechnology, a_NicConfigNext.MobileSubType);
                        }
                    }
                }

                // The new values are copied into the current object, each change reported with its
                // old and new value.
                _NicConfigCurrent.CopyAndReportChange(a_NicConfigNext, NicConfigItemChange);

                // Handlers receive the current object, already updated, not the argument.
                if (OnNicConfigChanged != null)
                {
                    OnNicConfigChanged(_NicConfigCurrent);
                }
            }
        }

        /// <summary>
        /// Signals a recheck only while a check thread exists; otherwise the address change is
        /// ignored.
        /// </summary>
        private void NetworkChangeOnNetworkAddressChanged(object sender, EventArgs eventArgs)
        {
            if (_CheckThread != null)
            {
                TriggerRecheck();
            }
        }

        /// <summary>
        /// Takes a fresh snapshot and returns an empty string unless mobile is available. Otherwise
        /// each of five fields is preceded by "&gt;", so positions stay fixed even when a field is
        /// empty. For example, sub-type Cellular_EDGE, Mobile_2G, no name, description "EDGE" and
        /// bandwidth 0 give "&gt;Cellular_EDGE&gt;Mobile_2G&gt;&gt;EDGE&gt;0".
        /// </summary>
        public static string GetNicsInfoString()
        {
            NicConfig nicConfig = GetNics();
            var info = string.Empty;

            if (nicConfig.MobileAvailable)
            {
                info += ">";

                // An Unknown sub-type or technology leaves its slot empty, and enum values are
                // written by name.
                if (nicConfig.MobileSubType != MobileSubType.Unknown)
                {
                    info += nicConfig.MobileSubType;
                }

                info += ">";

                if (nicConfig.MobileTechnology != MobileTechnology.Unknown)
                {
                    info += nicConfig.MobileTechnology;
                }

                info += ">";

                if (nicConfig.MobileInterfaceName != null)
                {
                    info += nicConfig.MobileInterfaceName;
                }

                info += ">";

                if (nicConfig.MobileInterfaceDescription != null)
                {
                    info += nicConfig.MobileInterfaceDescription;
                }

                info += ">";

                // Bandwidth is written unconditionally in this block, so 0 appears when it was
                // never set.
                info += nicConfig.MobileBandwidthInKiloBit;
            }
            return info;
        }
    }
}
