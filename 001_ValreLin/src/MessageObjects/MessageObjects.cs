/*
 * Declares enums that describe the device: connection kind, cellular subtype and processor
 * architecture. Each enum starts with Unknown, so a default or zero value reads as Unknown.
 */
namespace ValreLin.MessageObjects
{
    internal enum InternetConnectionType
    {
        Unknown,

        Wifi,

        G2,

        G3,

        G4,

        Usb,

        Ethernet
    }

    /// <summary>
    /// Unlike the two other enums in this file, this one is public.
    /// </summary>
    public enum MobileSubType
    {
        Unknown,

        Cellular_GPRS,

        Cellular_1XRTT,

        Cellular_EVDO,

        Cellular_EDGE,

        Cellular_3G,

        Cellular_HSPA,

        Cellular_EVDV,

        Cellular_LTE,

        Cellular_EHRPD,

        Cellular_CDMA,

        Cellular_EVDOA,

        Cellular_EVDOB,

        Cellular_HSPAPlus,

        Cellular_HSUPA,

        Cellular_HSDPA,

        Cellular_UMTS,

        Cellular_IDEN,

        Cellular_WCDMA
    }

    internal enum ProcessorArchitecture
    {
        Unknown,

        X86,

        X64,

        Arm
    }
}
