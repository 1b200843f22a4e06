using System;

namespace Framework.Net
{
    /// <summary>
    /// The kind of the active connection as NetworkType.Get tells it.
    /// </summary>
    public enum NetworkTypes
    {
        NotConnected,
        Wifi,
        Ethernet,
        Mobile2G,
        Mobile3G,
        Mobile4G,
        ConnectedButUnknown
    }

    /// <summary>
    /// Unknown is the zero value: no network carries the internet.
    /// </summary>
    public enum NicType
    {
        Unknown,
        Wireless,
        Mobile
    }

    public enum MobileType
    {
        Unknown
    }

    public enum MobileTechnology
    {
        Unknown,
        Mobile_2G,
        Mobile_3G,
        Mobile_4G
    }

    /// <summary>
    /// One per NicConfig property that CopyAndReportChange reports.
    /// </summary>
    public enum NicConfigProperty
    {
        InternetSource,
        DnsIsChecked,
        DnsAvailable,
        EthernetInterfaceName,
        EthernetAvailable,
        WirelessInterfaceName,
        WirelessAvailable,
        WirelessBandwidthInKiloBit,
        MobileInterfaceName,
        MobileAvailable,
        MobileInterfaceDescription,
        MobileBandwidthInKiloBit,
        MobileType,
        MobileSubType,
        MobileTechnology,
        MobileOperator
    }

    public enum NetworkState
    {
        Unknown,
        WifiConnected,
        MobileConnected,
        Disconnected
    }

    public delegate void NicConfigItemChange(NicConfigProperty a_NicConfigProperty, object a_OldValue, object a_NewValue);

    /// <summary>
    /// Raised after each check; both flags are true when a network carries the internet.
    /// </summary>
    public delegate void NetCheckComplete(bool a_IsConnected, bool a_HasInternet, Exception a_Exception, NicInfo a_NicInfo);

    public delegate void NetCheckStart();
}
