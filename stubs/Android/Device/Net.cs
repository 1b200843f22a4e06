// Stand-in for the Android platform: Uri, ConnectivityManager and NetworkInfo (Android.Net) on the device state.
using Android.Stubs;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _Text;

        private Uri(string a_Text)
        {
            _Text = a_Text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        /// <summary>
        /// The part before the first ':', null for a relative uri.
        /// </summary>
        public string Scheme
        {
            get
            {
                var l_Index = _Text.IndexOf(':');
                // A ':' at index 0 gives null here, where Android's Uri returns an empty scheme.
                return l_Index > 0 ? _Text.Substring(0, l_Index) : null;
            }
        }

        public override string ToString()
        {
            return _Text;
        }
    }

    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1,
        MobileMms = 2,
        Wimax = 6
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public const string ActionBackgroundDataSettingChanged = "android.net.conn.BACKGROUND_DATA_SETTING_CHANGED";

        internal ConnectivityManager()
        {
        }

        /// <summary>
        /// Wi-Fi when connected, else mobile when connected, else null.
        /// </summary>
        public virtual NetworkInfo ActiveNetworkInfo
        {
            get
            {
                if (Device.State.Wifi.Connected)
                {
                    return GetNetworkInfo(ConnectivityType.Wifi);
                }
                return Device.State.Mobile.Connected ? GetNetworkInfo(ConnectivityType.Mobile) : null;
            }
        }

        /// <summary>
        /// A snapshot of the link; null for a type the device lacks (WiMAX).
        /// </summary>
        public virtual NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            var l_Wifi = Device.State.Wifi;
            var l_Mobile = Device.State.Mobile;
            switch (networkType)
            {
                case ConnectivityType.Wifi:
                    return new NetworkInfo(ConnectivityType.Wifi, 0, string.Empty, l_Wifi.Available, l_Wifi.Connected, l_Wifi.Connecting, l_Wifi.Connected ? l_Wifi.Ssid : null);
                case ConnectivityType.Mobile:
                    return new NetworkInfo(ConnectivityType.Mobile, (ConnectivityType)l_Mobile.NetworkType, l_Mobile.SubtypeName, l_Mobile.Available, l_Mobile.Connected, l_Mobile.Connecting, l_Mobile.ExtraInfo);
                default:
                    return null;
            }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType a_Type, ConnectivityType a_Subtype, string a_SubtypeName, bool a_Available, bool a_Connected, bool a_Connecting, string a_ExtraInfo)
        {
            Type = a_Type;
            Subtype = a_Subtype;
            SubtypeName = a_SubtypeName;
            IsAvailable = a_Available;
            IsConnected = a_Connected;
            IsConnectedOrConnecting = a_Connected || a_Connecting;
            ExtraInfo = a_ExtraInfo;
        }

        public virtual ConnectivityType Type { get; private set; }

        /// <summary>
        /// For mobile the telephony network type's number, as Android gives it.
        /// </summary>
        public virtual ConnectivityType Subtype { get; private set; }

        public virtual string SubtypeName { get; private set; }

        public virtual bool IsAvailable { get; private set; }

        public virtual bool IsConnected { get; private set; }

        public virtual bool IsConnectedOrConnecting { get; private set; }

        public virtual string ExtraInfo { get; private set; }

        public virtual DetailedState GetDetailedState()
        {
            // Only three states come out: Connected, then Connecting when only the connecting flag
            // is set, else Disconnected. Android also reports in-between states such as obtaining
            // an IP address, or suspended.
            return IsConnected ? DetailedState.Connected : IsConnectedOrConnecting ? DetailedState.Connecting : DetailedState.Disconnected;
        }

        public sealed class DetailedState : Java.Lang.Object
        {
            public static readonly DetailedState Connected = new DetailedState("CONNECTED");
            public static readonly DetailedState Connecting = new DetailedState("CONNECTING");
            public static readonly DetailedState Disconnected = new DetailedState("DISCONNECTED");

            private readonly string _Name;

            private DetailedState(string a_Name)
            {
                _Name = a_Name;
            }

            public override string ToString()
            {
                return _Name;
            }
        }
    }
}
