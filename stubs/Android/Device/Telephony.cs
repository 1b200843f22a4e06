// Stand-in for the Android platform: TelephonyManager and its enums (Android.Telephony) on the device state.
using Android.Stubs;

namespace Android.Telephony
{
    public enum NetworkType
    {
        Unknown = 0,
        Gprs = 1,
        Edge = 2,
        Umts = 3,
        Cdma = 4,
        Evdo0 = 5,
        EvdoA = 6,
        OneXrtt = 7,
        Hsdpa = 8,
        Hsupa = 9,
        Hspa = 10,
        Iden = 11,
        EvdoB = 12,
        Lte = 13,
        Ehrpd = 14,
        Hspap = 15
    }

    public enum DataConnectionStatus
    {
        Disconnected = 0,
        Connecting = 1,
        Connected = 2,
        Disconnecting = 4
    }

    public class TelephonyManager : Java.Lang.Object
    {
        internal TelephonyManager()
        {
        }

        public virtual string DeviceId
        {
            get { return Device.State.Telephony.PhoneStateDenied ? throw new System.Security.SecurityException("READ_PHONE_STATE") : Device.State.Telephony.DeviceId; }
        }

        public virtual string SimSerialNumber
        {
            get { return Device.State.Telephony.PhoneStateDenied ? throw new System.Security.SecurityException("READ_PHONE_STATE") : Device.State.Telephony.SimSerial; }
        }

        public virtual string SimOperatorName
        {
            get { return Device.State.Mobile.SimOperatorName; }
        }

        public virtual string NetworkOperatorName
        {
            get { return Device.State.Mobile.NetworkOperatorName; }
        }

        public virtual NetworkType NetworkType
        {
            get { return Device.State.Mobile.NetworkType; }
        }

        /// <summary>
        /// Follows the mobile link: connected, connecting or disconnected.
        /// </summary>
        public virtual DataConnectionStatus DataState
        {
            // Never gives Disconnecting, which Android can report; when both mobile flags are set,
            // Connected wins.
            get { return Device.State.Mobile.Connected ? DataConnectionStatus.Connected : Device.State.Mobile.Connecting ? DataConnectionStatus.Connecting : DataConnectionStatus.Disconnected; }
        }
    }
}
