/*
 * Connection details for the request; bandwidths are whole kilobits and the mobile fields may stay
 * null on a Wi-Fi connection.
 */
namespace ValreLin.MessageObjects
{
    internal class NetworkInfo
    {
        public InternetConnectionType InternetSource { get; set; }
        public string MobileInterfaceName { get; set; }
        public string MobileInterfaceDescription { get; set; }
        public string MobileOperator { get; set; }
        public MobileSubType MobileSubType { get; set; }
        public int MobileBandwidthInKiloBit { get; set; }
        public int WifiBandwidthInKiloBit { get; set; }
        public string WifiName { get; set; }
    }
}
