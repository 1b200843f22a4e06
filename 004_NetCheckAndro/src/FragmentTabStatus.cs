/*
 * Shows the device's current network links and checks in stages whether the internet can be
 * reached. A polling task started in OnCreateView calls UpdateStatusTrigger, which takes a fresh
 * snapshot from UpdateBasicNetInfo and compares it with _CurrentBasicStatus. When the
 * service-relevant state changes, or a rescan is requested, it starts CheckNetworkServicesAsync,
 * whose background task runs a DNS, then HTTP, then HTTPS check and finally an own-IP lookup. The
 * polling thread, the check task and the UI thread share _CurrentBasicStatus, _RescanTrigger,
 * _BasicStatusIsNew and _CheckingServiceInProgress, and every view change is routed through
 * Lib.InvokeOnUiThread. OnCreateView must run first, because it looks up every view and both
 * system services the other methods read.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Common.App.Resource;
using Framework;
using Framework.Andro;
using Framework.Base;
using Framework.Extension;
using Framework.Internet;
using Framework.Net;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Telephony;
using MobileSubType = ValreLin.MessageObjects.MobileSubType;
using NetworkType = Android.Telephony.NetworkType;

namespace NetCheck.Andro
{
  /// <summary>
  /// Status tab fragment; the view and service fields below are null until OnCreateView has run.
  /// </summary>
  public class FragmentTabStatus : Android.Support.V4.App.Fragment
  {

    #region Members

    /// <summary>
    /// Line colour for a failed DNS, HTTP or HTTPS check; used as the default that
    /// GetColorsFromStatus replaces on success.
    /// </summary>
    Android.Graphics.Color _ColorError = Android.Graphics.Color.Argb(255, 255, 0, 0);
    /// <summary>
    /// Grey used by UpdateStatus and ResetServices to mark a connection line as inactive before the
    /// active one is coloured.
    /// </summary>
    Android.Graphics.Color _ColorDisconnected = Android.Graphics.Color.Argb(255, 224, 224, 224);

    /// <summary>
    /// Black line colour for wifi; UpdateStatus also uses it for the mobile line when the mobile
    /// technology is not one of the three tiers.
    /// </summary>
    Android.Graphics.Color _ColorWifi = Android.Graphics.Color.Argb(255, 0, 0, 0);
    /// <summary>
    /// Tier colours for 2G, 3G and 4G, used for the mobile line, the service lines on success and
    /// the tier labels.
    /// </summary>
    Android.Graphics.Color _Color2G = Android.Graphics.Color.Argb(255, 255, 255, 0);
    Android.Graphics.Color _Color3G = Android.Graphics.Color.Argb(255, 0, 128, 0);
    Android.Graphics.Color _Color4G = Android.Graphics.Color.Argb(255, 128, 128, 255);

    /// <summary>
    /// Status text colours, one for each of SetStatusScan, SetStatusAllOk, SetStatusSlow and
    /// SetStatusNotConnected.
    /// </summary>
    Android.Graphics.Color _ColorTextScan = Android.Graphics.Color.Argb(255, 0, 0, 0);
    Android.Graphics.Color _ColorTextAllOk = Android.Graphics.Color.Argb(255, 0, 100, 0);
    Android.Graphics.Color _ColorTextSlow = Android.Graphics.Color.Argb(255, 255, 140, 0);
    Android.Graphics.Color _ColorTextFail = Android.Graphics.Color.Argb(255, 139, 0, 0);

    /// <summary>
    /// Lighter greys shown behind the tier labels when their tier is not the active mobile
    /// technology.
    /// </summary>
    Android.Graphics.Color _Color2GOff = Android.Graphics.Color.Argb(255, 208, 208, 208);
    Android.Graphics.Color _Color3GOff = Android.Graphics.Color.Argb(255, 192, 192, 192);
    Android.Graphics.Color _Color4GOff = Android.Graphics.Color.Argb(255, 176, 176, 176);
    
    
    /// <summary>
    /// Root view inflated in OnCreateView; every other view field is found inside it.
    /// </summary>
    View _LayoutMain;

    ImageView _ImageViewWifi;
    ImageView _ImageViewMobile;
    ImageView _ImageViewCircleDns;
    ImageView _ImageViewCircleHttp;
    ImageView _ImageViewCircleHttps;
    ImageView _ImageViewCircleOwnIp;

    ImageView _ImageViewAllOk;
    ImageView _ImageViewSlow;
    ImageView _ImageViewScan;
    ImageView _ImageViewFail;

    View _ViewLineMobile;
    View _ViewLineWifi;
    View _ViewLineDns;
    View _ViewLineHttp;
    View _ViewLineHttps;

    TextView _TextBlockOperator;
    TextView _TextBlockNetworkInfo;
    TextView _TextBlockWifiName;
    TextView _TextBlockWifiInfo;
    TextView _TextViewOwnUrl;
    TextView _TextViewIpAdress;
    TextView _TextView2G;
    TextView _TextView3G;
    TextView _TextView4G;

    TextView _TextSpeedDns;
    TextView _TextSpeedHttp;
    TextView _TextSpeedHttps;

    TextView _TextViewStatus;

    Button _ButtonRescan;
    Button _ButtonRescanSmall;
    TextView _TextRescan;

    LinearLayout _LinearLayoutDnsBorder;
    LinearLayout _LinearLayoutHttpBorder;
    LinearLayout _LinearLayoutHttpsBorder;

    /// <summary>
    /// Frames cycled by the connect animation timers in UpdateStatus; the index wraps to 0 when it
    /// reaches Count.
    /// </summary>
    private List<Drawable> _MobileConnectAnimation = new List<Drawable>();
    private List<Drawable> _WifiConnectAnimation = new List<Drawable>();

    /// <summary>
    /// Both managers are fetched in OnCreateView and read on every call to UpdateBasicNetInfo.
    /// </summary>
    ConnectivityManager _ConnectivityManager;
    TelephonyManager _TelephonyManager;

    /// <summary>
    /// A non-null timer means that link's connect animation is running; UpdateStatus creates it on
    /// entering Connecting and disposes it on leaving.
    /// </summary>
    Timer _MobileConnectAnimationTimer;
    int _MobileConnectAnimationIndex;
    Timer _WifiConnectAnimationTimer;
    int _WifiConnectAnimationIndex;

    /// <summary>
    /// Static, so it is shared by every instance of this fragment; it serialises
    /// UpdateStatusTrigger calls.
    /// </summary>
    private static Object _UpdateLock = new Object();
    /// <summary>
    /// Set by RescanClick on the UI thread and cleared by UpdateStatusTrigger on the polling thread
    /// once a check has been started for it.
    /// </summary>
    bool _RescanTrigger;

    /// <summary>
    /// Primary HTTP target; CheckHttp passes it to HttpClientHelper together with
    /// WebAdressHttpFallback.
    /// </summary>
    private string WebAdressHttp
    {
      get
      {
        return "http://ajax.aspnetcdn.com/ajax/jQuery.Validate/1.6/localization/messages_es.js";
      }
    }

    /// <summary>
    /// Second HTTP address, handed to HttpClientHelper alongside the primary one.
    /// </summary>
    private string WebAdressHttpFallback
    {
      get
      {
        return "http://ajax.aspnetcdn.com/ajax/jQuery.Validate/1.6/localization/messages_de.js";
      }
    }

    /// <summary>
    /// Primary HTTPS target; CheckHttps passes it with WebAdressHttpsFallback.
    /// </summary>
    private string WebAdressHttps
    {
      get
      {
        return "https://ajax.aspnetcdn.com/ajax/jQuery.Validate/1.6/localization/messages_es.js";
      }
    }

    private string WebAdressHttpsFallback
    {
      get
      {
        return "https://ajax.aspnetcdn.com/ajax/jQuery.Validate/1.6/localization/messages_de.js";
      }
    }

    /// <summary>
    /// Latest snapshot. The polling thread replaces it in UpdateStatusTrigger and the check task
    /// replaces it between check steps.
    /// </summary>
    BasicStatus _CurrentBasicStatus = new BasicStatus();

    /// <summary>
    /// Written by UpdateStatus with the colour of the active source's line.
    /// </summary>
    Android.Graphics.Color _LineColor;

    /// <summary>
    /// Set by UpdateStatusTrigger when a service change arrives during a check;
    /// CheckNetworkServices clears it at the start and tests it after each step to restart the
    /// chain.
    /// </summary>
    bool _BasicStatusIsNew;

    /// <summary>
    /// Table of mobile technologies searched by TryGetMobileInfoFromSubtypeName and
    /// TryGetMobileInfoFromNetworkType.
    /// </summary>
    MobileInfoData _MobileInfoData = new MobileInfoData();

    /// <summary>
    /// True while the check task from CheckNetworkServicesAsync runs; UpdateStatusTrigger waits on
    /// it before starting another check.
    /// </summary>
    bool _CheckingServiceInProgress;

    /// <summary>
    /// Cancelled in OnDestroyView to end the polling loop started in OnCreateView.
    /// </summary>
    CancellationTokenSource _Polling;
    #endregion

    #region Construction

    /// <summary>
    /// Reasons that callers pass to SetStatusNotConnected for each stage that can fail.
    /// </summary>
    enum NotConnectedReason
    {
      NoWifiAndNoMobile,
      DnsTimeout,
      HttpTimeout,
      HttpsTimeout,
      DnsFail,
      HttpFail,
      HttpsFail,
    }

    public override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
    }
    #endregion
    
    #region View Creation

    /// <summary>
    /// Loads the animation frames, finds and wires every view, adapts the layout to the display
    /// height, shows the "no internet" state and starts the polling task.
    /// </summary>
    public override View OnCreateView(Android.Views.LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // The mobile animation has three frames and the wifi animation four; the timers cycle
      // through them in this order.
      _MobileConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.PluginSmallerAnimation));
      _MobileConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.PHONEsmall));
      _MobileConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.Bar4));

      _WifiConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.WifiSmallerAnimation));
      _WifiConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.wifismall));
      _WifiConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.wifibar3));
      _WifiConnectAnimation.Add(Resources.GetDrawable(Resource.Drawable.wifibar1));

      // attachToRoot is false because the fragment returns the view and the fragment manager adds
      // it to the container.
      _LayoutMain = inflater.Inflate(Resource.Layout.FragmentTabStatus, container, false);
      
      _ImageViewWifi = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewWifi);
      // Tapping the wifi icon opens the system wifi settings; tapping the mobile icon opens the
      // wireless settings.
      _ImageViewWifi.Click += delegate { StartActivity(new Intent(Android.Provider.Settings.ActionWifiSettings)); };      

      _ImageViewMobile = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewMobile);
      _ImageViewMobile.Click += delegate { StartActivity(new Intent(Android.Provider.Settings.ActionWirelessSettings)); };

      _ImageViewCircleDns = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewCircleDns);
      // Loading circles for DNS, HTTP, HTTPS and own IP; the matching check shows its circle while
      // it runs and hides it again when it ends.
      _ImageViewCircleDns.SetAnimatedBackgroundResource(Resource.Drawable.LoadingAnimation);

      _ImageViewCircleHttp = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewCircleHttp);
      _ImageViewCircleHttp.SetAnimatedBackgroundResource(Resource.Drawable.LoadingAnimation);

      _ImageViewCircleHttps = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewCircleHttps);
      _ImageViewCircleHttps.SetAnimatedBackgroundResource(Resource.Drawable.LoadingAnimation);

      _ImageViewCircleOwnIp = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewCircleOwnIp);
      _ImageViewCircleOwnIp.SetAnimatedBackgroundResource(Resource.Drawable.LoadingAnimation);



      _ImageViewAllOk = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewAllOk);
      _ImageViewSlow = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewSlow);
      _ImageViewScan = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewScan);
      _ImageViewFail = _LayoutMain.FindViewById<ImageView>(Resource.Id.ImageViewFail);


      _TextViewOwnUrl = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewOwnUrl);
      _TextBlockOperator = _LayoutMain.FindViewById<TextView>(Resource.Id.TextBlockOperator);
      _TextBlockNetworkInfo = _LayoutMain.FindViewById<TextView>(Resource.Id.TextBlockNetworkInfo);
      _TextBlockWifiName = _LayoutMain.FindViewById<TextView>(Resource.Id.TextBlockWifiName);
      _TextBlockWifiInfo = _LayoutMain.FindViewById<TextView>(Resource.Id.TextBlockWifiInfo);
      _TextViewIpAdress = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewIpAdress);
      _TextView2G = _LayoutMain.FindViewById<TextView>(Resource.Id.TextView2G);
      _TextView3G = _LayoutMain.FindViewById<TextView>(Resource.Id.TextView3G);
      _TextView4G = _LayoutMain.FindViewById<TextView>(Resource.Id.TextView4G);


      _TextSpeedDns = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewDnsSpeed);
      _TextSpeedHttp = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewHttpSpeed);
      _TextSpeedHttps = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewHttpsSpeed);


      _TextViewStatus = _LayoutMain.FindViewById<TextView>(Resource.Id.TextViewStatus);

      _ViewLineMobile = _LayoutMain.FindViewById<View>(Resource.Id.ViewLineMobile);
      _ViewLineWifi = _LayoutMain.FindViewById<View>(Resource.Id.ViewLineWifi);
      _ViewLineDns = _LayoutMain.FindViewById<View>(Resource.Id.ViewLineDns);
      _ViewLineHttp = _LayoutMain.FindViewById<View>(Resource.Id.ViewLineHttp);
      _ViewLineHttps = _LayoutMain.FindViewById<View>(Resource.Id.ViewLineHttps);

      _LinearLayoutDnsBorder = _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutDnsBorder);
      _LinearLayoutHttpBorder = _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttpBorder);
      _LinearLayoutHttpsBorder = _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttpsBorder);


      // Tier labels start in their off shades; UpdateStatus hides or colours them once a snapshot
      // exists.
      _TextView2G.SetBackgroundColor(_Color2GOff);
      _TextView3G.SetBackgroundColor(_Color3GOff);
      _TextView4G.SetBackgroundColor(_Color4GOff);

      // Clears every info and speed text so nothing shows until the first snapshot and check fill
      // them in.
      _TextBlockOperator.Text = _TextBlockNetworkInfo.Text = _TextBlockWifiName.Text = _TextBlockWifiInfo.Text = _TextViewOwnUrl.Text = _TextViewIpAdress.Text = _TextSpeedDns.Text = _TextSpeedHttp.Text = _TextSpeedHttps.Text = string.Empty;



      _TextRescan = _LayoutMain.FindViewById<TextView>(Resource.Id.TextRescan);
      // Each service border, IP included, opens an explanatory popup when tapped.
      _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutIpBorder).Click += delegate { FragmentActivityBase.BaseInstance.ShowPopup(new PopupMessageParams() { MessageType = MessageType.Ok, MessageText = App.Resource.AppText.OwnIpMessage, ShowHideMessage = true }); };
      _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutDnsBorder).Click += delegate { FragmentActivityBase.BaseInstance.ShowPopup(new PopupMessageParams() { MessageType = MessageType.Ok, MessageText = App.Resource.AppText.DnsMessage, ShowHideMessage = true }); };
      _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttpBorder).Click += delegate { FragmentActivityBase.BaseInstance.ShowPopup(new PopupMessageParams() { MessageType = MessageType.Ok, MessageText = App.Resource.AppText.HttpMessage, ShowHideMessage = true }); };
      _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttpsBorder).Click += delegate { FragmentActivityBase.BaseInstance.ShowPopup(new PopupMessageParams() { MessageType = MessageType.Ok, MessageText = App.Resource.AppText.HttpsMessage, ShowHideMessage = true }); };

      var l_Assets = GlobalObjects.CurrentContext.Assets;

      _ButtonRescan = _LayoutMain.FindViewById<Button>(Resource.Id.ButtonRescan);
      _ButtonRescanSmall = _LayoutMain.FindViewById<Button>(Resource.Id.ButtonRescanSmall);
      // Both rescan buttons draw their text in the symbol font from the app assets.
      var l_Typeface = Typeface.CreateFromAsset(l_Assets, "fonts/AppSymbols.ttf");
      _ButtonRescan.SetTypeface(l_Typeface, TypefaceStyle.Normal);
      _ButtonRescan.Text = "B";
      // The large button, the rescan row and the small button all route to RescanClick, which only
      // raises a flag.
      _ButtonRescan.Click += delegate { RescanClick(); };

      _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutRescan).Click += delegate { RescanClick(); };

      _ButtonRescanSmall.SetTypeface(l_Typeface, TypefaceStyle.Normal);
      _ButtonRescanSmall.Click += delegate { RescanClick(); };

      // The rescan buttons start disabled and are first enabled by the finally block of a check
      // task.
      DisableRefreshButton();

      // Initial state shown until the first poll and check replace it.
      SetStatusNotConnected(NotConnectedReason.NoWifiAndNoMobile);

      // Removed again in OnDestroyView; ApplyTexts runs now and on each language change.
      App.Resource.CommonText.OnLanguageChange += CommonTextOnLanguageChange;
      ApplyTexts();

      // UpdateBasicNetInfo reads both managers, so they must be set before the polling task starts
      // below.
      _ConnectivityManager = (ConnectivityManager)GlobalObjects.CurrentContext.GetSystemService(Context.ConnectivityService);
      _TelephonyManager = (TelephonyManager)AndroidGlobal.Context.GetSystemService(Context.TelephonyService);

      // Display height in pixels picks one of two layouts. Below 480 the DNS, HTTP and HTTPS rows
      // are pulled up with a -1 top margin, the rescan row is hidden and the small button is kept.
      // Otherwise the small button is hidden. For example, 320 gives the compact layout and 480
      // the normal one.
      var l_DisplayHeight = AndroidGlobal.Activity.Window.WindowManager.DefaultDisplay.Height;
      if (l_DisplayHeight < 480)
      {
        var l_LayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
        // SetMargins takes left, top, right, bottom; only the top margin is set, to -1.
        l_LayoutParams.SetMargins(0, -1, 0, 0);
        _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutDns).LayoutParameters = l_LayoutParams;
        _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttp).LayoutParameters = l_LayoutParams;
        _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutHttps).LayoutParameters = l_LayoutParams;
        _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutRescan).Visibility = ViewStates.Gone;
      }
      else
      {
        _ButtonRescanSmall.Visibility = ViewStates.Gone;
      }

      // Heights up to 500 also centre the rescan row with a top margin of 5. At 490 this adjusts
      // the visible large rescan row; at 320 it only changes a row that is already hidden.
      if (l_DisplayHeight <= 500)
      {
        var l_LayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
        l_LayoutParams.SetMargins(0, 5, 0, 0);
        l_LayoutParams.Gravity = Android.Views.GravityFlags.Center;
        _LayoutMain.FindViewById<LinearLayout>(Resource.Id.LinearLayoutRescan).LayoutParameters = l_LayoutParams;
      }

      // This polling loop runs every 500 ms until the view is destroyed and skips work while the
      // main activity is not active. The counter gives the first 10 polls, about 5 s, a forced
      // refresh.
      _Polling = new CancellationTokenSource();
      var l_Polling = _Polling.Token;
      // The loop runs on a thread-pool thread started by Task.Factory.StartNew and holds it with
      // Thread.Sleep until cancellation.
      Task.Factory.StartNew(() =>
                              {
                                var l_cnt = 0;
                                while (!l_Polling.IsCancellationRequested)
                                {
                                  if (ActivityMain.Instance.IsActive)
                                  {
                                    UpdateStatusTrigger(l_cnt < 10);
                                    // The counter only advances on polls made while the activity
                                    // is active, so the ten forced refreshes count active polls,
                                    // not elapsed time.
                                    l_cnt++;
                                  }
                                  Thread.Sleep(500);
                                }

                              });
      return _LayoutMain;
    }

    public override void OnDestroyView()
    {
      // Cancellation is only seen at the next loop test, so one more poll can still run up to 500
      // ms later.
      _Polling.Cancel();
      App.Resource.CommonText.OnLanguageChange -= CommonTextOnLanguageChange;
      base.OnDestroyView();
    }

    private void CommonTextOnLanguageChange(string a_Language)
    {
      ApplyTexts();
    }

    public static View GetControls(Func<string> a_Description1, Func<string> a_Description2)
    {
      return null;
    }

    /// <summary>
    /// Only records the request; the polling thread picks it up within about 500 ms. While a check
    /// runs the buttons are disabled, so taps in that time are dropped.
    /// </summary>
    void RescanClick()
    {
      if (_ButtonRescan.Enabled)
      {
        _RescanTrigger = true;
      }
    }

    /// <summary>
    /// Greys the rescan texts, shows the inactive border on both buttons and disables them, which
    /// makes RescanClick ignore taps.
    /// </summary>
    void DisableRefreshButton()
    {
      var l_Color = Android.Graphics.Color.Argb(255, 128, 128, 128);
      _ButtonRescan.SetTextColor(l_Color);
      _ButtonRescanSmall.SetTextColor(l_Color);
      _TextRescan.SetTextColor(l_Color);
      _ButtonRescan.SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Resource.Drawable.RefreshButtonBorderDeaktiv));
      _ButtonRescanSmall.SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Resource.Drawable.RefreshButtonBorderDeaktiv));
      _ButtonRescan.Enabled = false;
      _ButtonRescanSmall.Enabled = false;
    }

    /// <summary>
    /// The large button gets white text and the small one black text, each with its own active
    /// border.
    /// </summary>
    void EnableRefreshButton()
    {
      var l_Color = Android.Graphics.Color.Argb(255, 255, 255, 255);
      _ButtonRescan.SetTextColor(l_Color);
      var l_ColorSmall = Android.Graphics.Color.Argb(255, 0, 0, 0);
      _ButtonRescanSmall.SetTextColor(l_ColorSmall);
      _TextRescan.SetTextColor(l_Color);
      _ButtonRescan.SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Resource.Drawable.RefreshButtonBorder));
      _ButtonRescanSmall.SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Resource.Drawable.RefreshButtonBorderSmall));
      _ButtonRescan.Enabled = true;
      _ButtonRescanSmall.Enabled = true;
    }

    #endregion

    #region Content and Updates


    private void NetworkChangeMonitorOnNetworkStatusChanged(NetworkState a_NetworkState)
    {
    }

    /// <summary>
    /// Called only from the polling loop. Takes a snapshot and classifies it against the stored one
    /// with HasChange. No change returns early unless forced or a rescan is pending. A service
    /// change or a rescan disables the buttons, waits for any running check, then starts a new one.
    /// Any other change only redraws the link part of the UI.
    /// </summary>
    private void UpdateStatusTrigger(bool a_IgnoreChange = false)
    {
      lock (_UpdateLock)
      {
        // Any exception in a poll is discarded, and the next poll 500 ms later tries again.
        try
        {
          var l_CurrentInfo = UpdateBasicNetInfo();
          var l_ChangeStatus = _CurrentBasicStatus.HasChange(l_CurrentInfo);
          // Example: a NoChange result during the first ten active polls has a_IgnoreChange true,
          // so it falls through to the redraw in the else branch.
          if (l_ChangeStatus == ChangeStatus.NoChange && a_IgnoreChange == false && _RescanTrigger == false) return;

          _CurrentBasicStatus = l_CurrentInfo;
          // Change kinds other than ServiceChange and NoChange only redraw; they do not start a
          // check.
          if (l_ChangeStatus == ChangeStatus.ServiceChange || _RescanTrigger)
          {
            // If a check is already running, this flag makes CheckNetworkServices restart from DNS
            // after its current step.
            _BasicStatusIsNew = true;
            _RescanTrigger = false;

            // The lambda reads the _CurrentBasicStatus field when it runs on the UI thread, not
            // when it is queued, so it may draw a later snapshot.
            Lib.InvokeOnUiThread(() =>
                                   {
                                     DisableRefreshButton();
                                     UpdateStatus(_CurrentBasicStatus);
                                   });
            // The static lock stays held while waiting, so the next polls block until the running
            // check ends; the snapshot is refreshed every 500 ms so the new check starts from
            // current data.
            while (_CheckingServiceInProgress)
            {
              Thread.Sleep(500);
              _CurrentBasicStatus = UpdateBasicNetInfo();
            }

            Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));
            // Returns as soon as the check task is queued, so the lock is released while the
            // checks run.
            CheckNetworkServicesAsync();
          }
          else
          {
            // Link-level change only: the snapshot is redrawn and the service results already
            // shown are left as they are.
            Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));
          }
        }
        catch (Exception)
        {
        }
      }
    }


    /// <summary>
    /// Runs on the UI thread and draws one snapshot: operator and wifi texts, the connect
    /// animations, the link icons, the tier labels and the highlight of the active source.
    /// </summary>
    private void UpdateStatus(BasicStatus a_BasicInfo)
    {

      _TextBlockOperator.Text = a_BasicInfo.MobileName;
      var l_Text = string.Empty;
      // A non-empty title T with bandwidth B gives "T (B max.)"; no mobile info or an empty title
      // leaves the text empty.
      if (a_BasicInfo.MobileInfo != null && a_BasicInfo.MobileInfo.Title.Length > 0)
      {
        l_Text = a_BasicInfo.MobileInfo.Title + " (" + a_BasicInfo.MobileInfo.MaxBandwidth + " max.)";
      }
      _TextBlockNetworkInfo.Text = l_Text;
      // Silver marks the network info as inactive when the snapshot flags mobile data as disabled.
      _TextBlockNetworkInfo.SetTextColor(a_BasicInfo.MobileDataDisabled ? Android.Graphics.Color.Silver : Android.Graphics.Color.Black);
      _TextBlockWifiName.Text = a_BasicInfo.WifiName;
      _TextBlockWifiInfo.Text = a_BasicInfo.WifiSpeed;
      if (!a_BasicInfo.WifiIp.IsNullOrEmptyWithTrim()) _TextBlockWifiInfo.Text += " (" + a_BasicInfo.WifiIp + ")";

      // The timer is created only once per Connecting phase. It first fires after 300 ms and then
      // every 300 ms, and each tick is marshalled to the UI thread to show the next frame.
      if (a_BasicInfo.WifiStatus == DeviceStatus.Connecting)
      {
        if (_WifiConnectAnimationTimer == null)
        {
          _WifiConnectAnimationIndex = 0;
          // The timer callback runs on a thread-pool thread, so the frame change is posted to the
          // UI thread; the index steps 0,1,2,3 then wraps to 0.
          _WifiConnectAnimationTimer = new Timer((a) => Lib.InvokeOnUiThread(() =>
                                                                               {
                                                                                 _ImageViewWifi.SetImageDrawable(_WifiConnectAnimation[_WifiConnectAnimationIndex]);
                                                                                 _WifiConnectAnimationIndex++;
                                                                                 if (_WifiConnectAnimationIndex == _WifiConnectAnimation.Count)
                                                                                 {
                                                                                   _WifiConnectAnimationIndex = 0;
                                                                                 }

                                                                               }), null, 300, 300);
        }
      }
      else
      {
        // Leaving Connecting stops the animation; the status lines below then set a static icon.
        if (_WifiConnectAnimationTimer != null)
        {
          _WifiConnectAnimationTimer.Dispose();
          _WifiConnectAnimationTimer = null;
        }
      }

      // These three statuses each set a fixed icon. Connecting sets none, so the animation keeps
      // control of the image.
      if (a_BasicInfo.WifiStatus == DeviceStatus.NotAvail) _ImageViewWifi.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.disappear));
      if (a_BasicInfo.WifiStatus == DeviceStatus.Connected) _ImageViewWifi.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.wifibar1));
      if (a_BasicInfo.WifiStatus == DeviceStatus.AvailButNotConnected) _ImageViewWifi.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.wifibar1Off));

      // Same pattern as wifi, using the three mobile frames.
      if (a_BasicInfo.MobileStatus == DeviceStatus.Connecting)
      {
        if (_MobileConnectAnimationTimer == null)
        {
          _MobileConnectAnimationIndex = 0;
          _MobileConnectAnimationTimer = new Timer((a) => Lib.InvokeOnUiThread(() =>
                                                                                 {
                                                                                   _ImageViewMobile.SetImageDrawable(_MobileConnectAnimation[_MobileConnectAnimationIndex]);
                                                                                   _MobileConnectAnimationIndex++;
                                                                                   if (_MobileConnectAnimationIndex == _MobileConnectAnimation.Count)
                                                                                   {
                                                                                     _MobileConnectAnimationIndex = 0;
                                                                                   }
                                                                                 }), null, 300, 300);
        }
      }
      else
      {
        if (_MobileConnectAnimationTimer != null)
        {
          _MobileConnectAnimationTimer.Dispose();
          _MobileConnectAnimationTimer = null;
        }
      }

      if (a_BasicInfo.MobileStatus == DeviceStatus.NotAvail) _ImageViewMobile.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.disappearlow));
      if (a_BasicInfo.MobileStatus == DeviceStatus.Connected) _ImageViewMobile.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.Bar4));
      if (a_BasicInfo.MobileStatus == DeviceStatus.AvailButNotConnected) _ImageViewMobile.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.BarOff));



      // Everything is first reset to disconnected or off, so a source or tier that is no longer
      // active loses its highlight.
      _ViewLineMobile.SetBackgroundColor(_ColorDisconnected);
      _ViewLineWifi.SetBackgroundColor(_ColorDisconnected);
      _ImageViewWifi.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.Off));
      _ImageViewMobile.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.Off));
      _TextView2G.SetBackgroundColor(_Color2GOff);
      _TextView3G.SetBackgroundColor(_Color3GOff);
      _TextView4G.SetBackgroundColor(_Color4GOff);
      _TextView2G.Visibility = ViewStates.Gone;
      _TextView3G.Visibility = ViewStates.Gone;
      _TextView4G.Visibility = ViewStates.Gone;


      // Tier labels are cumulative: 2G shows one label, 3G shows 2G and 3G, 4G shows all three.
      // Any other technology leaves all three hidden.
      if (a_BasicInfo.MobileInfo != null)
      {
        switch (a_BasicInfo.MobileInfo.MobileTechnology)
        {
          case MobileTechnology.Mobile_2G:
            _TextView2G.Visibility = ViewStates.Visible;
            break;
          case MobileTechnology.Mobile_3G:
            _TextView2G.Visibility = ViewStates.Visible;
            _TextView3G.Visibility = ViewStates.Visible;
            break;
          case MobileTechnology.Mobile_4G:
            _TextView2G.Visibility = ViewStates.Visible;
            _TextView3G.Visibility = ViewStates.Visible;
            _TextView4G.Visibility = ViewStates.Visible;
            break;
        }
      }

      // Highlights only the active source; NotConnected matches no case, so every line and border
      // stays off.
      switch (a_BasicInfo.InternetSource)
      {
        case InternetSource.Wifi:
          _LineColor = _ColorWifi;
          _ViewLineWifi.SetBackgroundColor(_ColorWifi);
          _ImageViewWifi.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.borderwifiActive));
          break;
        case InternetSource.Mobile:
          // Mobile starts with the wifi colour and border; a known tier below overrides both and
          // colours its own label and the lower tier labels.
          _LineColor = _ColorWifi;
          _ViewLineMobile.SetBackgroundColor(_ColorWifi);
          _ImageViewMobile.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.borderwifiActive));
          if (a_BasicInfo.MobileInfo != null)
          {
            switch (a_BasicInfo.MobileInfo.MobileTechnology)
            {
              case MobileTechnology.Mobile_2G:
                _LineColor = _Color2G;
                _ViewLineMobile.SetBackgroundColor(_Color2G);
                _ImageViewMobile.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.borderradio2GActive));
                _TextView2G.SetBackgroundColor(_Color2G);
                break;
              case MobileTechnology.Mobile_3G:
                _LineColor = _Color3G;
                _ViewLineMobile.SetBackgroundColor(_Color3G);
                _ImageViewMobile.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.borderradio3GActive));
                _TextView2G.SetBackgroundColor(_Color2G);
                _TextView3G.SetBackgroundColor(_Color3G);
                break;
              case MobileTechnology.Mobile_4G:
                _LineColor = _Color4G;
                _ViewLineMobile.SetBackgroundColor(_Color4G);
                _ImageViewMobile.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.borderradio4GActive));
                _TextView2G.SetBackgroundColor(_Color2G);
                _TextView3G.SetBackgroundColor(_Color3G);
                _TextView4G.SetBackgroundColor(_Color4G);
                break;
            }
          }
          break;
      }
    }

    /// <summary>
    /// Runs on the check task. It makes up to five lookup attempts with a timeout of 3000 ms that
    /// grows by 1000 after each timeout (3000, 4000, 5000, 6000, 7000). Success means the answer
    /// holds at least one address. The circle and final result are posted to the UI thread.
    /// </summary>
    bool CheckDns()
    {
      var l_Sw = new Stopwatch();
      bool l_DnsSuccess = false;
      long l_DnsTime = 0;
      int l_Timeout = 3000;
      var l_AverageTimeFirst = true;
      // Shows the DNS loading circle; it is hidden again in the final UI update below.
      Lib.InvokeOnUiThread(() => _ImageViewCircleDns.Visibility = ViewStates.Visible);
      for (int l_Ctr = 0; l_Ctr < 5; l_Ctr++)
      {
        try
        {
          l_Sw.Restart();
          // The host name includes the current tick count, so every attempt asks for a different
          // name and a cached answer cannot be reused.
          var l_Task = System.Net.Dns.GetHostEntryAsync(DateTime.Now.Ticks + ".dnscheck.example");
          if (l_Task.Wait(l_Timeout))
          {
            l_DnsTime = l_Sw.ElapsedMilliseconds;
            // The first answer slower than 500 ms is discarded once. For example, 800 ms then 120
            // ms reports 120 ms; 800 ms then 700 ms reports 700 ms, because the skip is used up.
            if (l_DnsTime > 500 && l_AverageTimeFirst)
            {
              l_AverageTimeFirst = false;
              continue;
            }
            l_DnsSuccess = l_Task.Result.AddressList.Length > 0;
            break;
          }
          // Task.Wait with a timeout does not cancel the lookup; the abandoned task keeps running
          // while the next attempt starts.
          l_Timeout += 1000;
          // Shows "timeout" as the DNS speed text while the next attempt runs.
          Lib.InvokeOnUiThread(() => UpdateDnsStatus(false, 0, true));
        }
        catch (Exception)
        {
          // Wait rethrows a failed lookup wrapped in an AggregateException; this ends the attempts
          // with l_DnsSuccess still false.
          break;
        }
      }
      Lib.InvokeOnUiThread(() =>
                             {
                               _ImageViewCircleDns.Visibility = ViewStates.Gone;
                               UpdateDnsStatus(l_DnsSuccess, l_DnsTime);
                             });
      return l_DnsSuccess;
    }

    /// <summary>
    /// Up to three HTTP attempts with the timeout doubling after each timeout (3000, 6000, 12000
    /// ms, about 21 s at worst). Success comes from the helper result's Success flag, and an
    /// exception ends the attempts as a failure.
    /// </summary>
    bool CheckHttp()
    {
      var l_Sw = new Stopwatch();
      bool l_HttpSuccess = false;
      long l_HttpTime = 0;
      int l_Timeout = 3000;
      Lib.InvokeOnUiThread(() => _ImageViewCircleHttp.Visibility = ViewStates.Visible);
      // Each attempt restarts the stopwatch, so the reported time covers only the attempt that
      // finished.
      for (int l_Ctr = 0; l_Ctr < 3; l_Ctr++)
      {
        try
        {
          l_Sw.Restart();
          var l_Task = HttpClientHelper.GetStringAsync(WebAdressHttp, WebAdressHttpFallback);
          if (l_Task.Wait(l_Timeout))
          {
            l_HttpTime = l_Sw.ElapsedMilliseconds;
            l_HttpSuccess = l_Task.Result.Success;
            break;
          }
          Lib.InvokeOnUiThread(() => UpdateHttpStatus(false, 0, true));
          // Doubling happens after the "timeout" text is posted, so the next attempt waits twice
          // as long.
          l_Timeout *= 2;
        }
        catch (Exception)
        {
          break;
        }
      }
      Lib.InvokeOnUiThread(() =>
                             {
                               _ImageViewCircleHttp.Visibility = ViewStates.Gone;
                               UpdateHttpStatus(l_HttpSuccess, l_HttpTime);
                             });
      return l_HttpSuccess;
    }

    /// <summary>
    /// Same scheme as CheckHttp against the HTTPS addresses. Here an exception does not end the
    /// loop: it moves to the next attempt with the timeout unchanged.
    /// </summary>
    bool CheckHttps()
    {
      var l_Sw = new Stopwatch();
      bool l_HttpsSuccess = false;
      long l_HttpsTime = 0;
      int l_Timeout = 3000;
      Lib.InvokeOnUiThread(() => _ImageViewCircleHttps.Visibility = ViewStates.Visible);
      // At most three attempts; after the third the result stays false unless one finished in
      // time.
      for (int l_Ctr = 0; l_Ctr < 3; l_Ctr++)
      {
        try
        {
          l_Sw.Restart();
          var l_Task = HttpClientHelper.GetStringAsync(WebAdressHttps, WebAdressHttpsFallback);
          if (l_Task.Wait(l_Timeout))
          {
            l_HttpsTime = l_Sw.ElapsedMilliseconds;
            l_HttpsSuccess = l_Task.Result.Success;
            break;
          }
          Lib.InvokeOnUiThread(() => UpdateHttpsStatus(false, 0, true));
          l_Timeout *= 2;
        }
        catch (Exception)
        {
        }
      }

      Lib.InvokeOnUiThread(() =>
                             {
                               _ImageViewCircleHttps.Visibility = ViewStates.Gone;
                               UpdateHttpsStatus(l_HttpsSuccess, l_HttpsTime);
                             });
      return l_HttpsSuccess;
    }

    /// <summary>
    /// Asks a remote service for the public address with a 10 s timeout. The reply is split at '|'
    /// into an IP part and a name part, shown in the IP and URL texts. On failure both stay empty,
    /// as ResetServices left them.
    /// </summary>
    void GetOwnIp()
    {
      Lib.InvokeOnUiThread(() => _ImageViewCircleOwnIp.Visibility = ViewStates.Visible);

      var l_OwnIpResult = HttpClientHelper.GetString("http://s1.ipservice.example/OwnIp", 10000);
      if (l_OwnIpResult.Success)
      {
        // A reply such as "a|b" gives l_Ip "a" and l_Dns "b"; any parts after the second are
        // ignored.
        var l_TempArray = l_OwnIpResult.StringResult.Split('|');
        var l_Ip = l_TempArray[0];
        var l_Dns = l_TempArray[1];
        Lib.InvokeOnUiThread(() =>
                               {
                                 _TextViewIpAdress.Text = l_Ip;
                                 _TextViewOwnUrl.Text = l_Dns;
                                 _TextViewOwnUrl.Selected = true;
                               });
      }
      Lib.InvokeOnUiThread(() => _ImageViewCircleOwnIp.Visibility = ViewStates.Gone);
    }

    /// <summary>
    /// Runs on the polling thread. It clears the service area, then starts the check task only when
    /// the active source is Connected. Without such a link it shows "no internet" and returns
    /// without a task, so the buttons stay as UpdateStatusTrigger left them: disabled.
    /// </summary>
    private void CheckNetworkServicesAsync()
    {
      Lib.InvokeOnUiThread(() => ResetServices());
      // With no usable link, the early returns below show "no internet" without running any check.
      if (_CurrentBasicStatus.InternetSource == InternetSource.NotConnected)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.NoWifiAndNoMobile));
        return;
      }
      if (_CurrentBasicStatus.InternetSource == InternetSource.Mobile && _CurrentBasicStatus.MobileStatus != DeviceStatus.Connected)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.NoWifiAndNoMobile));
        return;
      }
      if (_CurrentBasicStatus.InternetSource == InternetSource.Wifi && _CurrentBasicStatus.WifiStatus != DeviceStatus.Connected)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.NoWifiAndNoMobile));
        return;
      }

      // The in-progress flag is set inside the task. It waits one second before taking a fresh
      // snapshot, so the checks colour their lines for the state after that pause.
      Task.Factory.StartNew(() =>
                              {
                                _CheckingServiceInProgress = true;
                                Lib.InvokeOnUiThread(() =>
                                                       {
                                                         DisableRefreshButton();
                                                         SetStatusScan();
                                                       });
                                Thread.Sleep(1000);
                                _CurrentBasicStatus = UpdateBasicNetInfo();
                                Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));
                                try
                                {
                                  // The finally block re-enables the buttons and clears the flag
                                  // even if a check throws; the exception then ends the task
                                  // unobserved.
                                  CheckNetworkServices();
                                }
                                finally
                                {
                                  Lib.InvokeOnUiThread(() => EnableRefreshButton());
                                  _CheckingServiceInProgress = false;
                                }

                              });
    }

    /// <summary>
    /// Shows only the fail icon and the "no internet" text in the fail colour, with the same text
    /// for every reason passed in.
    /// </summary>
    void SetStatusNotConnected(NotConnectedReason a_NotConnectedReason = NotConnectedReason.NoWifiAndNoMobile)
    {
      _ImageViewAllOk.Visibility = ViewStates.Invisible;
      _ImageViewSlow.Visibility = ViewStates.Invisible;
      _ImageViewScan.Visibility = ViewStates.Invisible;
      _ImageViewFail.Visibility = ViewStates.Visible;
      _TextViewStatus.Text = App.Resource.AppText.StatusNoInternet;
      _TextViewStatus.SetTextColor(_ColorTextFail);
    }

    /// <summary>
    /// Each of these status setters makes exactly one of the four status icons visible and sets the
    /// matching text and colour; they must run on the UI thread.
    /// </summary>
    void SetStatusAllOk()
    {
      _ImageViewSlow.Visibility = ViewStates.Invisible;
      _ImageViewFail.Visibility = ViewStates.Invisible;
      _ImageViewScan.Visibility = ViewStates.Invisible;
      _ImageViewAllOk.Visibility = ViewStates.Visible;
      _TextViewStatus.Text = App.Resource.AppText.StatusAllAvailable;
      _TextViewStatus.SetTextColor(_ColorTextAllOk);
    }

    /// <summary>
    /// Used at the start of every check round, including restarts.
    /// </summary>
    void SetStatusScan()
    {
      _ImageViewAllOk.Visibility = ViewStates.Invisible;
      _ImageViewSlow.Visibility = ViewStates.Invisible;
      _ImageViewFail.Visibility = ViewStates.Invisible;
      _ImageViewScan.Visibility = ViewStates.Visible;
      _TextViewStatus.Text = App.Resource.AppText.StatusChecking;
      _TextViewStatus.SetTextColor(_ColorTextScan);
    }

    void SetStatusSlow()
    {
      _ImageViewAllOk.Visibility = ViewStates.Invisible;
      _ImageViewFail.Visibility = ViewStates.Invisible;
      _ImageViewScan.Visibility = ViewStates.Invisible;
      _ImageViewSlow.Visibility = ViewStates.Visible;
      _TextViewStatus.Text = App.Resource.AppText.StatusLowSpeed;
      _TextViewStatus.SetTextColor(_ColorTextSlow);
    }


    /// <summary>
    /// Runs DNS, then HTTP, then HTTPS, stopping at the first failure. If UpdateStatusTrigger flags
    /// a new status during a step, the whole chain restarts by recursion from DNS. The snapshot is
    /// refreshed between steps so each line colour matches the current source. Success ends with an
    /// all-ok or slow verdict and the own-IP lookup.
    /// </summary>
    void CheckNetworkServices()
    {
      _BasicStatusIsNew = false;
      Lib.InvokeOnUiThread(() => SetStatusScan());

      // _BasicStatusIsNew is tested after each step before its result, so a restart wins over a
      // failure seen during the same step.
      var l_DnsSuccess = CheckDns();
      if (_BasicStatusIsNew)
      {
        CheckNetworkServices();
        return;
      }
      if (!l_DnsSuccess)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.DnsFail));
        return;
      }

      // A fresh snapshot before HTTP lets GetColorsFromStatus use the link that is active now.
      _CurrentBasicStatus = UpdateBasicNetInfo();
      Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));

      var l_HttpSuccess = CheckHttp();
      if (_BasicStatusIsNew)
      {
        CheckNetworkServices();
        return;
      }
      if (!l_HttpSuccess)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.HttpFail));
        return;
      }

      _CurrentBasicStatus = UpdateBasicNetInfo();
      Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));

      var l_HttpsSuccess = CheckHttps();
      if (_BasicStatusIsNew)
      {
        CheckNetworkServices();
        return;
      }

      // The ad view is created once the HTTPS step has finished without a restart, whether HTTPS
      // succeeded or not, but not when DNS or HTTP failed.
      Lib.InvokeOnUiThread(ActivityMain.CreateAdView);

      if (!l_HttpsSuccess)
      {
        Lib.InvokeOnUiThread(() => SetStatusNotConnected(NotConnectedReason.HttpsFail));
        return;
      }

      // Slow is chosen only for a mobile source on 2G. For example, mobile on 3G gives all ok, and
      // wifi gives all ok even if the mobile info says 2G.
      if ((_CurrentBasicStatus.MobileInfo != null) && (_CurrentBasicStatus.MobileInfo.MobileTechnology == MobileTechnology.Mobile_2G) && (_CurrentBasicStatus.InternetSource == InternetSource.Mobile))
      {
        Lib.InvokeOnUiThread(() => SetStatusSlow());
      }
      else
      {
        Lib.InvokeOnUiThread(() => SetStatusAllOk());
      }

      _CurrentBasicStatus = UpdateBasicNetInfo();
      Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));

      // The own-IP lookup runs only after all three checks succeeded; snapshots before and after
      // keep the link display current.
      GetOwnIp();

      _CurrentBasicStatus = UpdateBasicNetInfo();
      Lib.InvokeOnUiThread(() => UpdateStatus(_CurrentBasicStatus));


    }

    /// <summary>
    /// Runs on the UI thread before a check round: hides the status icons and clears the status
    /// text. It also sets the service lines and borders back to off and empties the IP and speed
    /// texts. The own-IP circle is not touched.
    /// </summary>
    void ResetServices()
    {
      _ImageViewAllOk.Visibility = ViewStates.Invisible;
      _ImageViewSlow.Visibility = ViewStates.Invisible;
      _ImageViewFail.Visibility = ViewStates.Invisible;
      _ImageViewScan.Visibility = ViewStates.Invisible;
      _TextViewStatus.Text = "";
      _ViewLineDns.SetBackgroundColor(_ColorDisconnected);
      _ViewLineHttp.SetBackgroundColor(_ColorDisconnected);
      _ViewLineHttps.SetBackgroundColor(_ColorDisconnected);
      _LinearLayoutDnsBorder.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.Off));
      _LinearLayoutHttpBorder.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.Off));
      _LinearLayoutHttpsBorder.SetBackgroundDrawable(Resources.GetDrawable(Resource.Drawable.Off));
      _TextViewIpAdress.Text = _TextViewOwnUrl.Text = _TextSpeedDns.Text = _TextSpeedHttp.Text = _TextSpeedHttps.Text = string.Empty;
    }

    /// <summary>
    /// Replaces the caller's colour and border with those of the active source. If the source is
    /// not connected, or mobile has no known tier, both inputs stay as the caller passed them.
    /// </summary>
    void GetColorsFromStatus(ref Android.Graphics.Color a_Color, ref Drawable a_Border)
    {
      if (_CurrentBasicStatus.InternetSource == InternetSource.Wifi)
      {
        a_Color = _ColorWifi;
        a_Border = Resources.GetDrawable(Resource.Drawable.borderwifiActive);
      }
      // Both branches can be tested in turn, but since InternetSource holds one value, at most one
      // of them applies.
      if (_CurrentBasicStatus.InternetSource == InternetSource.Mobile && _CurrentBasicStatus.MobileInfo != null)
      {
        switch (_CurrentBasicStatus.MobileInfo.MobileTechnology)
        {
          case MobileTechnology.Mobile_2G:
            a_Color = _Color2G;
            a_Border = Resources.GetDrawable(Resource.Drawable.borderradio2GActive);
            break;
          case MobileTechnology.Mobile_3G:
            a_Color = _Color3G;
            a_Border = Resources.GetDrawable(Resource.Drawable.borderradio3GActive);
            break;
          case MobileTechnology.Mobile_4G:
            a_Color = _Color4G;
            a_Border = Resources.GetDrawable(Resource.Drawable.borderradio4GActive);
            break;
        }
      }
    }

    /// <summary>
    /// A timeout only writes "timeout" and returns, leaving the line and border as they were.
    /// Success shows the time, for example 42 gives "42 msec", and the active source's colours.
    /// Failure paints the error line and inactive box and keeps the previous speed text.
    /// </summary>
    void UpdateDnsStatus(bool a_DnsSuccess, long a_DnsTime, bool a_Timeout = false)
    {
      if (a_Timeout == true)
      {
        _TextSpeedDns.Text = "timeout";
        return;
      }
      // Error colour and inactive box are the defaults, kept on failure and replaced by
      // GetColorsFromStatus on success.
      var l_ColorError = _ColorError;
      var l_LineBorder = Resources.GetDrawable(Resource.Drawable.Boxinactive);

      if (a_DnsSuccess)
      {
        GetColorsFromStatus(ref l_ColorError, ref l_LineBorder);
        _TextSpeedDns.Text = a_DnsTime + " msec";
      }

      _ViewLineDns.SetBackgroundColor(l_ColorError);
      _LinearLayoutDnsBorder.SetBackgroundDrawable(l_LineBorder);

    }

    /// <summary>
    /// Same behaviour as UpdateDnsStatus for the HTTP line, border and speed text.
    /// </summary>
    void UpdateHttpStatus(bool a_HttpSuccess, long a_HttpTime, bool a_Timeout = false)
    {
      if (a_Timeout == true)
      {
        _TextSpeedHttp.Text = "timeout";
        return;
      }
      var l_ColorError = _ColorError;
      var l_LineBorder = Resources.GetDrawable(Resource.Drawable.Boxinactive);

      if (a_HttpSuccess)
      {
        GetColorsFromStatus(ref l_ColorError, ref l_LineBorder);
        _TextSpeedHttp.Text = a_HttpTime + " msec";
      }

      _ViewLineHttp.SetBackgroundColor(l_ColorError);
      _LinearLayoutHttpBorder.SetBackgroundDrawable(l_LineBorder);

    }

    /// <summary>
    /// Same behaviour as UpdateDnsStatus for the HTTPS line, border and speed text.
    /// </summary>
    void UpdateHttpsStatus(bool a_HttpsSuccess, long a_HttpsTime, bool a_Timeout = false)
    {
      if (a_Timeout == true)
      {
        _TextSpeedHttps.Text = "timeout";
        return;
      }
      var l_ColorError = _ColorError;
      var l_LineBorder = Resources.GetDrawable(Resource.Drawable.Boxinactive);

      if (a_HttpsSuccess)
      {
        GetColorsFromStatus(ref l_ColorError, ref l_LineBorder);
        _TextSpeedHttps.Text = a_HttpsTime + " msec";
      }

      _ViewLineHttps.SetBackgroundColor(l_ColorError);
      _LinearLayoutHttpsBorder.SetBackgroundDrawable(l_LineBorder);

    }

    /// <summary>
    /// Builds a new snapshot from the system services on each call, starting from "not connected,
    /// nothing available". For each link, available means AvailButNotConnected, connecting means
    /// Connecting and connected means Connected. A connected wifi also fills speed, name and IP.
    /// Wifi wins over mobile as the internet source when both are connected.
    /// </summary>
    public BasicStatus UpdateBasicNetInfo()
    {
      var l_BasicStatus = new BasicStatus();

      l_BasicStatus.InternetSource = InternetSource.NotConnected;
      l_BasicStatus.WifiStatus = DeviceStatus.NotAvail;
      l_BasicStatus.MobileStatus = DeviceStatus.NotAvail;
      l_BasicStatus.WifiSpeed = string.Empty;
      l_BasicStatus.WifiName = string.Empty;
      l_BasicStatus.WifiIp = string.Empty;

      // This only confirms the NotConnected default; the source is decided by the wifi and mobile
      // blocks below.
      var l_ActiveConnection = _ConnectivityManager.ActiveNetworkInfo;
      if (l_ActiveConnection == null || !l_ActiveConnection.IsConnected)
      {
        l_BasicStatus.InternetSource = InternetSource.NotConnected;
      }

      // Wifi status: available → AvailButNotConnected, connected or connecting → Connecting,
      // connected → Connected with InternetSource Wifi.
      var l_Wifi = _ConnectivityManager.GetNetworkInfo(ConnectivityType.Wifi);
      if (l_Wifi != null && l_Wifi.IsAvailable)
      {
        l_BasicStatus.WifiStatus = DeviceStatus.AvailButNotConnected;
        if (l_Wifi.IsConnectedOrConnecting)
        {
          l_BasicStatus.WifiStatus = DeviceStatus.Connecting;
          if (l_Wifi.IsConnected)
          {
            l_BasicStatus.WifiStatus = DeviceStatus.Connected;
            l_BasicStatus.InternetSource = InternetSource.Wifi;
            var l_WifiManager = (Android.Net.Wifi.WifiManager)AndroidGlobal.Context.GetSystemService(Context.WifiService);
            l_BasicStatus.WifiSpeed = l_WifiManager.ConnectionInfo.LinkSpeed + " mbit";
            l_BasicStatus.WifiName = l_WifiManager.ConnectionInfo.SSID;
            // DhcpInfo gives the address as an int, and BitConverter.GetBytes yields its bytes in
            // machine order. On a little-endian device, 0x0501A8C0 becomes C0 A8 01 05, which is
            // 192.168.1.5.
            var l_IpAddress = Java.Net.InetAddress.GetByAddress(BitConverter.GetBytes(l_WifiManager.DhcpInfo.IpAddress));
            l_BasicStatus.WifiIp = l_IpAddress.HostAddress;
          }
        }
      }

      // Mobile status follows the same steps as wifi. Mobile info, operator name and the
      // data-disabled flag are only filled when the mobile network is available.
      var l_Mobile = _ConnectivityManager.GetNetworkInfo(ConnectivityType.Mobile);
      if (l_Mobile != null && l_Mobile.IsAvailable)
      {
        l_BasicStatus.MobileStatus = DeviceStatus.AvailButNotConnected;
        if (l_Mobile.IsConnectedOrConnecting)
        {
          l_BasicStatus.MobileStatus = DeviceStatus.Connecting;
          if (l_Mobile.IsConnected)
          {
            l_BasicStatus.MobileStatus = DeviceStatus.Connected;
            l_BasicStatus.InternetSource = InternetSource.Mobile;
          }
        }

        // The subtype name is matched first; only when it is blank or matches nothing does the
        // NetworkType lookup run.
        if (!l_Mobile.SubtypeName.IsNullOrEmptyWithTrim())
        {
          l_BasicStatus.MobileInfo = TryGetMobileInfoFromSubtypeName(l_Mobile.SubtypeName.Trim());
        }

        if (l_BasicStatus.MobileInfo == null)
        {
          l_BasicStatus.MobileInfo = TryGetMobileInfoFromNetworkType();
        }

        // Uses the SIM operator name, falling back to the network operator name when it is blank.
        l_BasicStatus.MobileName = _TelephonyManager.SimOperatorName;
        if (l_BasicStatus.MobileName.IsNullOrEmptyWithTrim())
        {
          l_BasicStatus.MobileName = _TelephonyManager.NetworkOperatorName;
        }

        // Mobile data counts as disabled when telephony reports Disconnected or Disconnecting, or
        // when the mobile link is not Connected; UpdateStatus then greys the network info.
        if (_TelephonyManager.DataState == DataConnectionStatus.Disconnected || _TelephonyManager.DataState == DataConnectionStatus.Disconnecting ||
            l_BasicStatus.MobileStatus == DeviceStatus.Connecting || l_BasicStatus.MobileStatus == DeviceStatus.NotAvail || l_BasicStatus.MobileStatus == DeviceStatus.AvailButNotConnected)
        {
          l_BasicStatus.MobileDataDisabled = true;
        }
        else
        {
          l_BasicStatus.MobileDataDisabled = false;
        }

        // Restores wifi as the source after a connected mobile set it to Mobile, so a connected
        // wifi wins.
        if (l_BasicStatus.WifiStatus == DeviceStatus.Connected)
        {
          l_BasicStatus.InternetSource = InternetSource.Wifi;
        }

      }
      return l_BasicStatus;
    }

    /// <summary>
    /// Returns the first entry whose SearchQualifier occurs anywhere in the subtype name, ignoring
    /// case, so list order decides between overlapping qualifiers. For example, qualifier Q matches
    /// both "Q" and "Q+". No match returns null.
    /// </summary>
    MobileInfoDataItem TryGetMobileInfoFromSubtypeName(string a_SubType)
    {
      foreach (var l_SearchItem in _MobileInfoData.MobileInfoDataList)
      {
        if (a_SubType.IndexOf(l_SearchItem.SearchQualifier, StringComparison.InvariantCultureIgnoreCase) != -1) return l_SearchItem;
      }
      return null;
    }

    /// <summary>
    /// Maps the telephony network type to the table entry with the matching subtype.
    /// SingleOrDefault returns null when no entry matches and throws when more than one does; the
    /// exception reaches the caller of UpdateBasicNetInfo.
    /// </summary>
    MobileInfoDataItem TryGetMobileInfoFromNetworkType()
    {

      switch (_TelephonyManager.NetworkType)
      {
        case NetworkType.Evdo0:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_EVDO);
        case NetworkType.EvdoA:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_EVDOA);
        case NetworkType.Hsdpa:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_HSDPA);
        case NetworkType.Hspa:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_HSPA);
        case NetworkType.Hsupa:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_HSUPA);
        case NetworkType.OneXrtt:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_1XRTT);
        case NetworkType.Umts:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_UMTS);
        case NetworkType.Cdma:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_CDMA);
        case NetworkType.Gprs:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_GPRS);
        case NetworkType.Edge:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_EDGE);
        case NetworkType.Iden:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_IDEN);
        case NetworkType.EvdoB:
          return _MobileInfoData.MobileInfoDataList.SingleOrDefault(i => i.MobileSubType == MobileSubType.Cellular_EVDOB);
        // Types not listed here give null, so MobileInfo stays null and UpdateStatus shows no tier
        // labels.
        default:
          return null;

      }
    }
    /// <summary>
    /// Only the rescan label is set here; the status texts are set again by the SetStatus methods
    /// on their next call.
    /// </summary>
    private void ApplyTexts()
    {
      _TextRescan.Text = App.Resource.AppText.StatusButtonRescan;
    }

    #endregion
  }
}
