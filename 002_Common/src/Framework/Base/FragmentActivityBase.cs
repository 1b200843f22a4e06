/*
 * Provides a FragmentActivity base that ties the activity lifecycle to a ValreLinClient. It also
 * shows one modal message popup and one list picker at a time, and offers static helpers for store
 * links, email and screen sizing. OnCreate creates the client, hooks its events and, unless
 * AutoInitValreLin is cleared, sends the service request; the other lifecycle overrides forward
 * Activated, Deactivated and Closing to it. After the client reports an online call success, a
 * background task waits and then, on the UI thread, may show a full-version or rating reminder
 * through ShowPopup. Popups and the picker are guarded by static flags that are set before the
 * UI-thread work and cleared by the button handlers or by a failed show. "Do not show again"
 * choices are kept in app settings under a key built from a stable hash of the message text.
 */
using System;
using System.Drawing;
using Common.App.Base;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using ValreLin.Client;
using Framework.Andro.Common;
using Framework.Extension;

namespace Framework.Base
{
    /// <summary>
    /// Describes one message popup for ShowPopup: its text, the MessageType that picks the icon and
    /// whether Cancel shows, the callbacks for the OK and Cancel buttons, and whether the "not
    /// again" checkbox is offered.
    /// </summary>
    public class PopupMessageParams
    {
        public string MessageText { get; set; }
        public string Button1Text { get; set; }
        public string Button2Text { get; set; }
        public string Button3Text { get; set; }
        public string Button1Symbol { get; set; }
        public string Button2Symbol { get; set; }
        public string Button3Symbol { get; set; }
        public double Button1SymbolFontSize { get; set; }
        public double Button2SymbolFontSize { get; set; }
        public double Button3SymbolFontSize { get; set; }
        /// <summary>
        /// When true, the checkbox is visible, and ShowPopup drops the message entirely if the user
        /// has already chosen to hide this exact text.
        /// </summary>
        public bool ShowHideMessage { get; set; }
        /// <summary>
        /// Runs after the OK button has dismissed the popup; null is allowed and then nothing runs.
        /// </summary>
        public Action OkOrConfirmOrButton1 { get; set; }
        /// <summary>
        /// Runs after Cancel has dismissed the popup; null is allowed. Cancel is visible only for
        /// MessageType.ConfirmCancel.
        /// </summary>
        public Action CancelOrButton2 { get; set; }
        public Action Button3 { get; set; }

        private MessageType _MessageType;

        public MessageType MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        /// <summary>
        /// Only matters when ShowHideMessage is true, because the button handlers store the hidden
        /// choice only while the checkbox is visible and checked.
        /// </summary>
        public bool HideMessageDefault
        {
            get { return _HideMessageDefault; }
            set { _HideMessageDefault = value; }
        }

        /// <summary>
        /// The checkbox starts checked unless the caller clears this.
        /// </summary>
        private bool _HideMessageDefault = true;
    }

    public class FragmentActivityBase : FragmentActivity
    {
        /// <summary>
        /// Static, so it is filled once per process from whichever activity first reads ScreenSize,
        /// and that first reading serves every later read.
        /// </summary>
        private static Size? _ScreenSize;
        /// <summary>
        /// True from OnCreate until the first OnStop or OnDestroy; OnResume uses it to skip
        /// Activated for the resume that directly follows creation.
        /// </summary>
        private bool _JustCreated;
        private PopupWindow _MessagePopupWindow;
        private PopupMessageParams _PopupMessageParams;
        private ValreLinClient _ValreLinClient = null;
        /// <summary>
        /// Static, so reminders are offered at most once per process run, even when the activity is
        /// recreated.
        /// </summary>
        private static bool _RemindersShown = false;
        /// <summary>
        /// Static, so one pending or visible message popup blocks any other across all activities
        /// derived from this class.
        /// </summary>
        private static bool _PopupIsShown = false;
        /// <summary>
        /// Static flag for the list picker, kept separate from the popup flag, so a picker and a
        /// message popup can be open at the same time.
        /// </summary>
        private static bool _ListPickerIsShown = false;
        private PopupWindow _ListPickerPopupWindow;
        private ListPickerParams _ListPickerParams;
        private Button _ButtonCancel;
        private Button _ButtonMessageOk;
        private CheckBox _CheckBoxHide;
        private TextView _TextViewMessage;
        /// <summary>
        /// True between OnCreate or OnResume and the next OnStop or OnDestroy.
        /// </summary>
        public bool IsActive { get; set; }

        #region Properties

        private bool _AutoInitValreLin = true;

        /// <summary>
        /// Each new instance overwrites BaseInstance, so it refers to the most recently constructed
        /// activity, which need not be the visible one.
        /// </summary>
        public FragmentActivityBase()
        {
            BaseInstance = this;
        }

        /// <summary>
        /// Reads AndroidGlobal.Activity, so the first read must happen after that activity has been
        /// set and has a window.
        /// </summary>
        public static Size ScreenSize
        {
            get
            {
                if (_ScreenSize == null)
                {
                    var width = AndroidGlobal.Activity.Window.WindowManager.DefaultDisplay.Width;
                    var height = AndroidGlobal.Activity.Window.WindowManager.DefaultDisplay.Height;
                    _ScreenSize = new Size(width, height);
                }

                return _ScreenSize.Value;
            }
        }

        /// <summary>
        /// Scales a height designed for a reference screen height to the real screen. For example,
        /// a reference of 800 and a height of 100 on a 1600-pixel screen give 1600 / 800.0 * 100 =
        /// 200. The reference height must be nonzero.
        /// </summary>
        public static int GetRelativeHeight(int a_ReferenceHeight, int a_Height)
        {
            return (Int32)Math.Round(ScreenSize.Height / ((double)a_ReferenceHeight) * a_Height);
        }


        /// <summary>
        /// Same scaling for widths: a reference of 480 and a width of 120 on a 1080-pixel-wide
        /// screen give 1080 / 480.0 * 120 = 270.
        /// </summary>
        public static int GetRelativeWidth(int a_ReferenceWidth, int a_Width)
        {
            return (Int32)Math.Round(ScreenSize.Width / ((double)a_ReferenceWidth) * a_Width);
        }


        /// <summary>
        /// Whether to show a Modal Window?
        /// </summary>
        public bool NoPopup { get; set; }

        /// <summary>
        /// To enable a base object when using HTML5 Api
        /// </summary>
        public static FragmentActivityBase BaseInstance { get; set; }

        /// <summary>
        /// Whether to automatically initialize ValreLin for new session or leave it to the descendant. Default = true.
        /// </summary>
        public bool AutoInitValreLin
        {
            get { return _AutoInitValreLin; }
            set { _AutoInitValreLin = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// InitValreLin runs before Created, so Created reaches a client whose events are already
        /// hooked. When AutoInitValreLin is true, the client's service request has also already
        /// been issued.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            GlobalObjects.SetGlobalObjects(Application.Context, this);
            base.OnCreate(bundle);
            InitValreLin();

            if (_ValreLinClient != null)
                _ValreLinClient.Created();

            _JustCreated = true;
            IsActive = true;

            GoogleLog.Start();
        }

        /// <summary>
        /// Closing is sent to the client before base.OnDestroy tears the activity down.
        /// </summary>
        protected override void OnDestroy()
        {
            if (_ValreLinClient != null)
                _ValreLinClient.Closing();

            _JustCreated = false;
            IsActive = false;

            base.OnDestroy();
        }

        /// <summary>
        /// Android calls OnResume right after OnCreate as well. Because Created was already
        /// reported then, _JustCreated makes that first resume skip Activated. After OnStop clears
        /// the flag, every later resume reports Activated.
        /// </summary>
        protected override void OnResume()
        {
            if (!_JustCreated)  // Works only if started normally from home screen, not from the popup thing
                if (_ValreLinClient != null)
                    _ValreLinClient.Activated();

            IsActive = true;

            base.OnResume();
        }

        /// <summary>
        /// Clearing _JustCreated here is what lets the next OnResume, on return from the
        /// background, report Activated.
        /// </summary>
        protected override void OnStop()
        {
            if (_ValreLinClient != null)
                _ValreLinClient.Deactivated();

            _JustCreated = false;
            IsActive = false;

            base.OnStop();
        }

        #endregion

        #region External API

        public ValreLinClient ValreLin
        {
            get { return _ValreLinClient; }
        }

        /// <summary>
        /// The client is created and its events subscribed only once per instance, in the same
        /// block, so the handlers are never attached twice.
        /// </summary>
        private void InitValreLin()
        {
            if (_ValreLinClient == null)
            {
                _ValreLinClient = new ValreLinClient();
                _ValreLinClient.CallOnlineSuccess   += ValreLinClientOnCallOnlineSuccess;
                _ValreLinClient.ShowSalesPromotion  += ValreLinClientOnShowSalesPromotion;
                _ValreLinClient.PromoteVersionUpdate += ValreLinClientOnPromoteVersionUpdate;
            }

            // When a descendant turns this off, it must call CustomInitValreLin itself once
            // it is ready. Until then the client exists but has sent no request.
            if (_AutoInitValreLin)
                CustomInitValreLin();
        }

        /// <summary>
        /// Shows only major.minor of both versions; for example, "2.5.1" and "2.6" appear as 2.5
        /// and 2.6. Version.Parse needs at least two numeric parts in each string. Confirming opens
        /// the store page of this package.
        /// </summary>
        private void ValreLinClientOnPromoteVersionUpdate(string a_UpdateVersion)
        {
            var thisVersion = Version.Parse(AppInfo.AppVersion);
            var availableVersion = Version.Parse(a_UpdateVersion);

            var message = App.Resource.CommonText.AppUpdateInfoBody + "\n\n" +
                          App.Resource.CommonText.AppUpdateVersionThis + thisVersion.Major + "." + thisVersion.Minor + "\n" +
                          App.Resource.CommonText.AppUpdateVersionAvail + availableVersion.Major + "." + availableVersion.Minor + "\n";

            ShowPopup(new PopupMessageParams
                                                        {
                                                            MessageType = MessageType.ConfirmCancel,
                                                            MessageText = message,
                                                            OkOrConfirmOrButton1 = () => OpenMarketplace(),
            });
        }

        private void ValreLinClientOnShowSalesPromotion()
        { }

        /// <summary>
        /// Do this part when client is ready and has received a session id (e.g. after logout)
        /// </summary>
        public void CustomInitValreLin(bool a_OwnIpDnsLookup = false)
        {
            // Needs _ValreLinClient, which InitValreLin creates during OnCreate, so this must not
            // be called before OnCreate. a_OwnIpDnsLookup is passed through unchanged.
            _ValreLinClient.ServiceRequest(
                new RequestSettings
                {
                    AppKey = AppInfo.ValreLinAppKey,
                    AccountKey = AppInfo.ValreLinAccountKey,
                    AppVersion = AppInfo.AppVersion,
                    DoNotUseBackgroundTransferIfOffline = true,
                    OwnIpDnsLookup = a_OwnIpDnsLookup,
                });
        }

        #endregion
        #region callbacks and events

        /// <summary>
        /// The wait happens on a background task so the client's callback returns at once. After 5
        /// s it polls NoPopup every 5 s, then moves ShowReminders to the UI thread, which builds
        /// views. If NoPopup clears 12 s in, the check at 15 s passes and the reminder appears
        /// then.
        /// </summary>
        private void ValreLinClientOnCallOnlineSuccess()
        {
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.Sleep(5000);

                // Wait until popup is finished showing etc.
                while (NoPopup)
                    System.Threading.Thread.Sleep(5000);

                Lib.InvokeOnUiThread(() => ShowReminders());
            });
        }

        private void ShowReminders()
        {
			// Reminders are considered only on even launch counts and once per process. For
			// example, LaunchCount 3 returns here immediately, while LaunchCount 4 goes on.
			if(_ValreLinClient.LaunchCount % 2 != 0 || _RemindersShown)
				return;

			// The flag is set before either branch, so even when neither reminder qualifies,
			// nothing is checked again in this process.
			_RemindersShown = true;
            // ShowRatingReminder property will be used no matter whether the app is free or not.
			if (AppInfo.IsFree && AppInfo.HasFullVersion && !IsMessageHiddenByUser(App.Resource.CommonText.AppFullVersionRemind))
			{
				ShowPopup(new PopupMessageParams()
				{
					MessageType = MessageType.ConfirmCancel, MessageText = App.Resource.CommonText.AppFullVersionRemind, ShowHideMessage = true,
					OkOrConfirmOrButton1 = () => Lib.InvokeOnUiThread(()    => 
					                                                  {
                                                                          // Accepting hides the reminder for good regardless
                                                                          // of the checkbox, while Cancel stores the choice
                                                                          // only when the checkbox is checked.
                                                                          SetMessageHiddenByUser(App.Resource.CommonText.AppFullVersionRemind);
						                                                  OpenMarketplace(AppInfo.FullVersionShopId);
					                                                  }),
				});
			}
			else if (AppInfo.ShowRatingReminder && !IsMessageHiddenByUser(App.Resource.CommonText.AppRatingRemind))
			{
				ShowPopup(new PopupMessageParams()
				{
					MessageType = MessageType.ConfirmCancel, MessageText = App.Resource.CommonText.AppRatingRemind, ShowHideMessage = true,
					OkOrConfirmOrButton1 = () => Lib.InvokeOnUiThread(()    => 
					                                                  {
                                                                          SetMessageHiddenByUser(App.Resource.CommonText.AppRatingRemind);
						                                                  OpenMarketplace();
					                                                  }),
				});
			}

        }

        #endregion

        #region Popup

        /// <summary>
        /// Is this message already hidden in app settings?
        /// </summary>
        /// <param name="a_Message"></param>
        /// <returns></returns>
        public static bool IsMessageHiddenByUser(string a_Message)
        {
            // The key depends only on the text's hash, so changed wording or a different
            // translation starts with no stored choice. Two texts with equal hashes share one
            // setting.
            return AppSettingsBase.GetOrSetDefault("NotAgain_" + StableHash(a_Message), false);
        }

        /// <summary>
        /// Sets the app setting "do not show this again" for a message.
        /// </summary>
        /// <param name="a_Message"></param>
        protected static void SetMessageHiddenByUser(string a_Message)
        {
            AppSettingsBase.Set("NotAgain_" + StableHash(a_Message), true);
        }

        /// <summary>
        /// Hash of the text that is the same in every process (FNV-1a over its chars);
        /// string.GetHashCode is randomized per process, so a stored choice would not be found
        /// after a restart.
        /// </summary>
        private static int StableHash(string a_Text)
        {
            // unchecked lets the cast of 2166136261, which is above int.MaxValue, and each
            // multiplication wrap in 32 bits. The loop runs once per UTF-16 char, so a surrogate
            // pair adds two steps.
            unchecked
            {
                var hash = (int)2166136261;
                foreach (var character in a_Text)
                    hash = (hash ^ character) * 16777619;
                return hash;
            }
        }

        /// <summary>
        /// A call made while a popup is pending or visible returns silently, so the message is
        /// dropped, not queued. The hidden check uses MessageText, which is the same text the
        /// button handlers later store from the text view.
        /// </summary>
        public void ShowPopup(PopupMessageParams a_PopupMessageParams)
        {
            if (_PopupIsShown) return;

            if (a_PopupMessageParams.ShowHideMessage && IsMessageHiddenByUser(a_PopupMessageParams.MessageText)) return;

            // The flag is set before the UI thread runs the popup, so a second call made in
            // between is rejected too. The two button handlers clear it, as does a failure to show.
            _PopupIsShown = true;

            Lib.InvokeOnUiThreadAsync(() => ShowPopupInternal(a_PopupMessageParams));
        }

        /// <summary>
        /// Same guard pattern as ShowPopup, with its own flag, which item click, cancel or a failed
        /// show clears.
        /// </summary>
        public void ShowListPicker(ListPickerParams a_ListPickerParams)
        {
            if (_ListPickerIsShown) return;
            _ListPickerIsShown = true;
            Lib.InvokeOnUiThreadAsync(() => ShowListPickerInternal(a_ListPickerParams));
        }

        /// <summary>
        /// The parameters are stored in _ListPickerParams for the click handlers. Each call
        /// inflates a fresh layout, so handlers attach only to the new views.
        /// </summary>
        private void ShowListPickerInternal(ListPickerParams a_ListPickerParams)
        {
            _ListPickerParams = a_ListPickerParams;

            var popupLayout = ((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(Framework.Andro.Common.Resource.Layout.ListPicker, FindViewById<ViewGroup>(Framework.Andro.Common.Resource.Id.list_picker_root));

            popupLayout.FindViewById<LinearLayout>(Framework.Andro.Common.Resource.Id.list_picker_border).SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Framework.Andro.Common.Resource.Drawable.redborder));

            var listView = popupLayout.FindViewById<ListView>(Framework.Andro.Common.Resource.Id.ListViewPicker);
            listView.ItemClick += ListViewOnItemClick;

            var buttonCancel = popupLayout.FindViewById<Button>(Framework.Andro.Common.Resource.Id.button_listpicker_cancel);
            buttonCancel.Click += ListPickerCancelClick;
            buttonCancel.Text = App.Resource.CommonText.Cancel;

            var message = popupLayout.FindViewById<TextView>(Framework.Andro.Common.Resource.Id.textview_listpicker_message);

            // A null, empty or whitespace-only message removes the text view from the layout, so
            // it takes no space.
            if (a_ListPickerParams.MessageText.IsNullOrEmptyWithTrim())
                message.Visibility = ViewStates.Gone;
            else
            {
                message.Text = a_ListPickerParams.MessageText;
                message.Visibility = ViewStates.Visible;
            }

            listView.Adapter = new ListPickerAdapter(AndroidGlobal.Activity, a_ListPickerParams.ListItems);

            try
            {
                // Full width, height wrapped to content, and focusable. It is placed 40 pixels
                // below the top; this offset is in raw pixels, not scaled by density.
                _ListPickerPopupWindow = new PopupWindow(popupLayout, ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent, true);
                _ListPickerPopupWindow.ShowAtLocation(popupLayout, GravityFlags.Top, 0, 40);
            }
            catch (Exception) { _ListPickerIsShown = false; }
        }

        /// <summary>
        /// The flag is cleared and the window dismissed before the callback, so the callback, which
        /// receives the zero-based position, may open another picker.
        /// </summary>
        private void ListViewOnItemClick(object a_Sender, AdapterView.ItemClickEventArgs a_ItemClickEventArgs)
        {
            _ListPickerIsShown = false;
            _ListPickerPopupWindow.Dismiss();
            if (_ListPickerParams != null && _ListPickerParams.ListItemSelect != null)
                _ListPickerParams.ListItemSelect(a_ItemClickEventArgs.Position);
        }

        /// <summary>
        /// Mirrors the item handler: clears the flag and dismisses first, then runs the optional
        /// cancel callback.
        /// </summary>
        private void ListPickerCancelClick(object a_Sender, EventArgs a_EventArgs)
        {
            _ListPickerIsShown = false;
            _ListPickerPopupWindow.Dismiss();
            if (_ListPickerParams != null && _ListPickerParams.ListPickerCancel != null)
                _ListPickerParams.ListPickerCancel();
        }


        /// <summary>
        /// Runs on the UI thread. The button, checkbox and text view fields point to this popup's
        /// views, and the handlers read them along with _PopupMessageParams.
        /// </summary>
        private void ShowPopupInternal(PopupMessageParams a_PopupMessageParams)
        {
            _PopupMessageParams = a_PopupMessageParams;
            var popupLayout = ((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(Framework.Andro.Common.Resource.Layout.MessageLayout, FindViewById<ViewGroup>(Framework.Andro.Common.Resource.Id.popup_message_root));
            popupLayout.FindViewById<LinearLayout>(Framework.Andro.Common.Resource.Id.popup_message_border).SetBackgroundDrawable(GlobalObjects.CurrentContext.Resources.GetDrawable(Framework.Andro.Common.Resource.Drawable.redborder));
            var displaymetrics = new DisplayMetrics();
            AndroidGlobal.Activity.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            var screenHeight = displaymetrics.HeightPixels;

            _ButtonCancel = popupLayout.FindViewById<Button>(Framework.Andro.Common.Resource.Id.button_confirmation_cancel);
            _ButtonCancel.Text = App.Resource.CommonText.Cancel;
            _ButtonMessageOk = popupLayout.FindViewById<Button>(Framework.Andro.Common.Resource.Id.button_message_ok);
            _ButtonMessageOk.Text = App.Resource.CommonText.OK;
            // Short labels are padded with four spaces on each side to widen the button; for
            // example, "OK" becomes a 10-character label.
            if (_ButtonMessageOk.Text.Length <= 3)
                _ButtonMessageOk.Text = "    " + _ButtonMessageOk.Text + "    ";
            _TextViewMessage = popupLayout.FindViewById<TextView>(Framework.Andro.Common.Resource.Id.textview_message);
            _TextViewMessage.Text = a_PopupMessageParams.MessageText;
            _TextViewMessage.TextSize = 20f;
            _TextViewMessage.MovementMethod = new Android.Text.Method.ScrollingMovementMethod();
            // Leaves 155 dp for the rest of the popup; a 1920-pixel screen at density 3.0 gives
            // 1920 - 465 = 1455 pixels. Longer text scrolls within that height.
            _TextViewMessage.SetMaxHeight((int)(screenHeight - 155 * displaymetrics.Density));

            _CheckBoxHide = popupLayout.FindViewById<CheckBox>(Framework.Andro.Common.Resource.Id.checkBoxMessageHide);
            _CheckBoxHide.Visibility = a_PopupMessageParams.ShowHideMessage ? ViewStates.Visible : ViewStates.Gone;
            _CheckBoxHide.Text = App.Resource.CommonText.MessageNotAgain;
            _CheckBoxHide.Checked = a_PopupMessageParams.HideMessageDefault;
            var imageviewIcon = popupLayout.FindViewById<ImageView>(Framework.Andro.Common.Resource.Id.imageview_message_icon);

            _ButtonMessageOk.Click += ButtonMessageOkOnClick;
            _ButtonCancel.Click += ButtonConfirmCancelOnClick;

            // Only ConfirmCancel shows Cancel; the other four types show just OK with their own
            // icon. A value not listed keeps the layout's own icon and Cancel visibility.
            switch (a_PopupMessageParams.MessageType)
            {
                case MessageType.Ok :
                    imageviewIcon.SetImageResource(Framework.Andro.Common.Resource.Drawable.info);
                    _ButtonCancel.Visibility = ViewStates.Gone;
                    break;
				case MessageType.Warning :
					imageviewIcon.SetImageResource(Framework.Andro.Common.Resource.Drawable.warning);
                    _ButtonCancel.Visibility = ViewStates.Gone;
                    break;
				case MessageType.Like :
					imageviewIcon.SetImageResource(Framework.Andro.Common.Resource.Drawable.like);
                    _ButtonCancel.Visibility = ViewStates.Gone;
                    break;
                case MessageType.ConfirmOnly :
					imageviewIcon.SetImageResource(Framework.Andro.Common.Resource.Drawable.checkmark);
                    _ButtonCancel.Visibility = ViewStates.Gone;
                    break;
                case MessageType.ConfirmCancel :
					imageviewIcon.SetImageResource(Framework.Andro.Common.Resource.Drawable.help);
                    _ButtonCancel.Visibility = ViewStates.Visible;
                    break;
            }

            try
            {
                // The popup is focusable, so it takes key input from the screen behind it. An
                // error while showing it is swallowed, and the flag is cleared so later popups show.
                _MessagePopupWindow = new PopupWindow(popupLayout, ViewGroup.LayoutParams.FillParent, ViewGroup.LayoutParams.WrapContent, true);
                _MessagePopupWindow.ShowAtLocation(popupLayout, GravityFlags.Top, 0, 40);
            }
            catch (Exception) { _PopupIsShown = false; }
        }

        /// <summary>
        /// The guard is cleared before the callback runs, so the callback may show the next popup.
        /// The hidden choice is stored under the displayed text, which equals MessageText.
        /// </summary>
        private void ButtonMessageOkOnClick(object a_Sender, EventArgs a_EventArgs)
        {
            _PopupIsShown = false;
            if (_CheckBoxHide.Visibility == ViewStates.Visible && _CheckBoxHide.Checked)
                SetMessageHiddenByUser(_TextViewMessage.Text);
            _MessagePopupWindow.Dismiss();
            if (_PopupMessageParams.OkOrConfirmOrButton1 != null)
            _PopupMessageParams.OkOrConfirmOrButton1();
        }

        /// <summary>
        /// Same as OK, except it runs CancelOrButton2; a checked, visible checkbox stores the
        /// hidden choice on Cancel too.
        /// </summary>
        private void ButtonConfirmCancelOnClick(object a_Sender, EventArgs a_EventArgs)
        {
            _PopupIsShown = false;
            if (_CheckBoxHide.Visibility == ViewStates.Visible && _CheckBoxHide.Checked)
                SetMessageHiddenByUser(_TextViewMessage.Text);
            _MessagePopupWindow.Dismiss();
            if (_PopupMessageParams.CancelOrButton2 != null)
            _PopupMessageParams.CancelOrButton2();
        }

        #endregion

        #region Static methods and functions

        /// <summary>
        /// Tries the market search scheme first. If StartActivity throws, for example when no app
        /// handles that scheme, it opens the web search page instead; an exception from the
        /// fallback propagates.
        /// </summary>
        public static void ShowMarketplaceByPublisher(string a_Publisher)
        {
            try // Market URI scheme
            {
				var uri = Android.Net.Uri.Parse("market://search?q=pub:" + a_Publisher);
                AndroidGlobal.Activity.StartActivity(new Intent(Intent.ActionView, uri));
            }
            catch (Exception) // Fallback for devices without standard app store
            {
				var uri = Android.Net.Uri.Parse("http://play.google.com/store/search?q=pub:" + a_Publisher);
                AndroidGlobal.Activity.StartActivity(new Intent(Intent.ActionView, uri));
            }
        }

        /// <summary>
        /// A null id defaults to this app's own package name, which is how the rating reminder and
        /// update prompt open the app's page.
        /// </summary>
        public static void OpenMarketplace(string a_Id = null)
        {
            var id = a_Id ?? AndroidGlobal.Context.PackageName;

            try // Market URI scheme
            {
                var uri = Android.Net.Uri.Parse("market://details?id=" + id);
                AndroidGlobal.Activity.StartActivity(new Intent(Intent.ActionView, uri));
            }
            catch (Exception) // Fallback for devices without standard app store
            {
                var uri = Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=" + id);
                AndroidGlobal.Activity.StartActivity(new Intent(Intent.ActionView, uri));
            }
        }

        /// <summary>
        /// The message/rfc822 type asks for apps that handle email messages. The target address
        /// goes in as a one-element array, as ExtraEmail expects.
        /// </summary>
        public static void CreateEmail(string a_Target, string a_Subject, string a_Body)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraEmail, new[] { a_Target });
            intent.PutExtra(Intent.ExtraSubject, a_Subject);
            intent.PutExtra(Intent.ExtraText, a_Body);
            intent.SetType("message/rfc822");
            GlobalObjects.CurrentActivity.StartActivity(intent);
        }

        /// <summary>
        /// Parses the release string, so "4.0.3" returns true and "2.3.7" false; a string that does
        /// not parse as a version returns false.
        /// </summary>
        public static bool IsAndroidV4OrAbove()
        {
            Version version;

            if (!Version.TryParse(Android.OS.Build.VERSION.Release, out version))
                return false;

            if (version.Major < 4)
                return false;
            
            return true;
        }

        #endregion
    }
}
