/*
 * Declares the callback signatures the client uses to report results, plus enums naming target
 * platforms and ad layouts. The file holds only type declarations, so it has no state and needs no
 * call order.
 */
using System;

namespace ValreLin.Client
{
    #region delegates

    public delegate void EmailSent(bool success, string errorInfo);

    public delegate void AppDataReceived(string a_AppData);

    public delegate void GlobalAppDataReceived(string a_Key, string a_Value);

    public delegate void IpAddressInfo(string ownIpAddress, string ownIpDnsEntry);

    public delegate void OwnAdReceived(OwnAdBanner ownAdBanner);

    public delegate void TrialExpirationInfo(DateTime firstInstallDate, int daysLeft, bool trialExpired);

    public delegate void PromoteVersionUpdate(string updateVersion);

    public delegate void AppSettingUpdate(string key, string value, string commitTicket);

    /// <summary>
    /// The single flag lets a handler tell two cases apart: being online while As365 is
    /// unavailable, or being offline.
    /// </summary>
    public delegate void OfflineOrAs365NotAvailable(bool a_OnlineButAs365NotAvail);

    public delegate void ShowSalesPromotion();

    public delegate void CallQueued();

    public delegate void CallOnlineSuccess();

    #endregion

    public enum Platforms {
        WindowsPhone,
        WindowsStore,
        Android,
        Ios,
        WindowsDesktop
    }

    public enum AdType { 
        ImageOnly,
        ImageAndText
    }
}
