// Stand-in for the Android platform: WifiManager, WifiInfo and DhcpInfo (Android.Net.Wifi) on the device state.
using Android.Stubs;

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        internal WifiManager()
        {
        }

        public virtual WifiInfo ConnectionInfo
        {
            get { return new WifiInfo(Device.State.Wifi); }
        }

        public virtual DhcpInfo DhcpInfo
        {
            get { return new DhcpInfo { IpAddress = Device.State.Wifi.Connected ? Device.State.Wifi.IpAddressInt : 0 }; }
        }
    }

    /// <summary>
    /// Without a connection Android answers "&lt;unknown ssid&gt;" and link speed -1.
    /// </summary>
    public class WifiInfo : Java.Lang.Object
    {
        public const string LinkSpeedUnits = "Mbps";

        internal WifiInfo(DeviceState.WifiState a_Wifi)
        {
            SSID = a_Wifi.Connected ? a_Wifi.Ssid : "<unknown ssid>";
            LinkSpeed = a_Wifi.Connected ? a_Wifi.LinkSpeed : -1;
        }

        public virtual string SSID { get; private set; }

        public virtual int LinkSpeed { get; private set; }
    }

    public class DhcpInfo : Java.Lang.Object
    {
        /// <summary>
        /// IPv4 address in network byte order.
        /// </summary>
        public int IpAddress { get; set; }
    }
}
