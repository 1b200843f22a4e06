// Stand-in for the Android platform: Settings actions and Settings.Secure (Android.Provider) on the device state.
using Android.Content;
using Android.Stubs;

namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
        public const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";

        public sealed class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device holds only the Android id; any other name reads null.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? Device.State.Secure.AndroidId : null;
            }
        }
    }
}
