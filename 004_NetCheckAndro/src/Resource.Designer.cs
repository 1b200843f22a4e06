#pragma warning disable 1591

namespace NetCheck.Andro {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource()
		{
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::Framework.Andro.Common.Resource.Drawable.checkmark = global::NetCheck.Andro.Resource.Drawable.checkmark;
			global::Framework.Andro.Common.Resource.Drawable.delete = global::NetCheck.Andro.Resource.Drawable.delete;
			global::Framework.Andro.Common.Resource.Drawable.dialogborder = global::NetCheck.Andro.Resource.Drawable.dialogborder;
			global::Framework.Andro.Common.Resource.Drawable.fade_in = global::NetCheck.Andro.Resource.Drawable.fade_in;
			global::Framework.Andro.Common.Resource.Drawable.fade_out = global::NetCheck.Andro.Resource.Drawable.fade_out;
			global::Framework.Andro.Common.Resource.Drawable.help = global::NetCheck.Andro.Resource.Drawable.help;
			global::Framework.Andro.Common.Resource.Drawable.info = global::NetCheck.Andro.Resource.Drawable.info;
			global::Framework.Andro.Common.Resource.Drawable.like = global::NetCheck.Andro.Resource.Drawable.like;
			global::Framework.Andro.Common.Resource.Drawable.redborder = global::NetCheck.Andro.Resource.Drawable.redborder;
			global::Framework.Andro.Common.Resource.Drawable.roundbutton = global::NetCheck.Andro.Resource.Drawable.roundbutton;
			global::Framework.Andro.Common.Resource.Drawable.roundbutton_disabled = global::NetCheck.Andro.Resource.Drawable.roundbutton_disabled;
			global::Framework.Andro.Common.Resource.Drawable.roundbutton_light = global::NetCheck.Andro.Resource.Drawable.roundbutton_light;
			global::Framework.Andro.Common.Resource.Drawable.warning = global::NetCheck.Andro.Resource.Drawable.warning;
			global::Framework.Andro.Common.Resource.Layout.AboutLayout = global::NetCheck.Andro.Resource.Layout.AboutLayout;
			global::Framework.Andro.Common.Resource.Layout.LanguageSettingsLayout = global::NetCheck.Andro.Resource.Layout.LanguageSettingsLayout;
			global::Framework.Andro.Common.Resource.Layout.ListPicker = global::NetCheck.Andro.Resource.Layout.ListPicker;
			global::Framework.Andro.Common.Resource.Layout.ListPickerItem = global::NetCheck.Andro.Resource.Layout.ListPickerItem;
			global::Framework.Andro.Common.Resource.Layout.MessageLayout = global::NetCheck.Andro.Resource.Layout.MessageLayout;
			global::Framework.Andro.Common.Resource.Id.AboutFadeIn = global::NetCheck.Andro.Resource.Id.AboutFadeIn;
			global::Framework.Andro.Common.Resource.Id.AboutFadeOut = global::NetCheck.Andro.Resource.Id.AboutFadeOut;
			global::Framework.Andro.Common.Resource.Id.AboutLayoutRoot = global::NetCheck.Andro.Resource.Id.AboutLayoutRoot;
			global::Framework.Andro.Common.Resource.Id.AlwaysUseSelectedLanguageCheckBox = global::NetCheck.Andro.Resource.Id.AlwaysUseSelectedLanguageCheckBox;
			global::Framework.Andro.Common.Resource.Id.AppDescription1 = global::NetCheck.Andro.Resource.Id.AppDescription1;
			global::Framework.Andro.Common.Resource.Id.AppNameAndVersionText = global::NetCheck.Andro.Resource.Id.AppNameAndVersionText;
			global::Framework.Andro.Common.Resource.Id.ButtonBuyFull = global::NetCheck.Andro.Resource.Id.ButtonBuyFull;
			global::Framework.Andro.Common.Resource.Id.ButtonFeedback = global::NetCheck.Andro.Resource.Id.ButtonFeedback;
			global::Framework.Andro.Common.Resource.Id.ButtonOtherApps = global::NetCheck.Andro.Resource.Id.ButtonOtherApps;
			global::Framework.Andro.Common.Resource.Id.ButtonRating = global::NetCheck.Andro.Resource.Id.ButtonRating;
			global::Framework.Andro.Common.Resource.Id.BuyFullText = global::NetCheck.Andro.Resource.Id.BuyFullText;
			global::Framework.Andro.Common.Resource.Id.EmailText = global::NetCheck.Andro.Resource.Id.EmailText;
			global::Framework.Andro.Common.Resource.Id.LanguageSettingsLayoutRoot = global::NetCheck.Andro.Resource.Id.LanguageSettingsLayoutRoot;
			global::Framework.Andro.Common.Resource.Id.LinearLayoutAppDescription2 = global::NetCheck.Andro.Resource.Id.LinearLayoutAppDescription2;
			global::Framework.Andro.Common.Resource.Id.LinearLayoutBuyFull = global::NetCheck.Andro.Resource.Id.LinearLayoutBuyFull;
			global::Framework.Andro.Common.Resource.Id.LinearLayoutRating = global::NetCheck.Andro.Resource.Id.LinearLayoutRating;
			global::Framework.Andro.Common.Resource.Id.ListViewPicker = global::NetCheck.Andro.Resource.Id.ListViewPicker;
			global::Framework.Andro.Common.Resource.Id.OtherAppsText = global::NetCheck.Andro.Resource.Id.OtherAppsText;
			global::Framework.Andro.Common.Resource.Id.RatingText = global::NetCheck.Andro.Resource.Id.RatingText;
			global::Framework.Andro.Common.Resource.Id.SelectLanguageButton = global::NetCheck.Andro.Resource.Id.SelectLanguageButton;
			global::Framework.Andro.Common.Resource.Id.SendFeedbackText = global::NetCheck.Andro.Resource.Id.SendFeedbackText;
			global::Framework.Andro.Common.Resource.Id.SwitchLanguageText = global::NetCheck.Andro.Resource.Id.SwitchLanguageText;
			global::Framework.Andro.Common.Resource.Id.TextLine1 = global::NetCheck.Andro.Resource.Id.TextLine1;
			global::Framework.Andro.Common.Resource.Id.TextLine2 = global::NetCheck.Andro.Resource.Id.TextLine2;
			global::Framework.Andro.Common.Resource.Id.button_confirmation_cancel = global::NetCheck.Andro.Resource.Id.button_confirmation_cancel;
			global::Framework.Andro.Common.Resource.Id.button_listpicker_cancel = global::NetCheck.Andro.Resource.Id.button_listpicker_cancel;
			global::Framework.Andro.Common.Resource.Id.button_message_ok = global::NetCheck.Andro.Resource.Id.button_message_ok;
			global::Framework.Andro.Common.Resource.Id.checkBoxMessageHide = global::NetCheck.Andro.Resource.Id.checkBoxMessageHide;
			global::Framework.Andro.Common.Resource.Id.imageview_message_icon = global::NetCheck.Andro.Resource.Id.imageview_message_icon;
			global::Framework.Andro.Common.Resource.Id.linearLayout1 = global::NetCheck.Andro.Resource.Id.linearLayout1;
			global::Framework.Andro.Common.Resource.Id.linearLayout2 = global::NetCheck.Andro.Resource.Id.linearLayout2;
			global::Framework.Andro.Common.Resource.Id.linearLayout3 = global::NetCheck.Andro.Resource.Id.linearLayout3;
			global::Framework.Andro.Common.Resource.Id.linearLayout4 = global::NetCheck.Andro.Resource.Id.linearLayout4;
			global::Framework.Andro.Common.Resource.Id.list_picker_border = global::NetCheck.Andro.Resource.Id.list_picker_border;
			global::Framework.Andro.Common.Resource.Id.list_picker_root = global::NetCheck.Andro.Resource.Id.list_picker_root;
			global::Framework.Andro.Common.Resource.Id.popup_message_border = global::NetCheck.Andro.Resource.Id.popup_message_border;
			global::Framework.Andro.Common.Resource.Id.popup_message_root = global::NetCheck.Andro.Resource.Id.popup_message_root;
			global::Framework.Andro.Common.Resource.Id.textview_listpicker_message = global::NetCheck.Andro.Resource.Id.textview_listpicker_message;
			global::Framework.Andro.Common.Resource.Id.textview_message = global::NetCheck.Andro.Resource.Id.textview_message;
			global::Framework.Andro.Common.Resource.String.Hello = global::NetCheck.Andro.Resource.String.Hello;
			global::Framework.Andro.Common.Resource.String.ApplicationName = global::NetCheck.Andro.Resource.String.ApplicationName;
		}
		
		public partial class Attribute {
			
			static Attribute()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int border_2g = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int border_3g = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int border_4g = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int border_connected = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int border_error = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int border_notconnected = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int checkmark = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int circle = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int circle1 = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int circle2 = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int circle3 = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int circle4 = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int circle5 = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int circle6 = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int circle7 = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int circle8 = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int connected = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int delete = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int dialogborder = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int disconnected = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int ethernet = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int fade_in = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int fade_out = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int help = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int Icon = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int info = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int ipborder = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int like = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int limited = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int mobile = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int mobile_connect = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int mobile_connect1 = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int mobile_connect2 = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int mobile_nodata = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int mobile_off = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int network = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int redborder = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int roundbutton = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int roundbutton_disabled = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int roundbutton_light = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int search = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int splashimage = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int warning = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int wifi = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int wifi_connect = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int wifi_connect1 = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int wifi_connect2 = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int wifi_connect3 = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int wifi_nodata = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int wifi_off = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int Bar4 = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int BarOff = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int Boxinactive = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int LoadingAnimation = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int Off = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int PHONEsmall = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int PluginSmallerAnimation = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int RefreshButtonBorder = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int RefreshButtonBorderDeaktiv = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int RefreshButtonBorderSmall = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int WifiSmallerAnimation = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int borderradio2GActive = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int borderradio3GActive = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int borderradio4GActive = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int borderwifiActive = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int disappear = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int disappearlow = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int wifibar1 = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int wifibar1Off = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int wifibar3 = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int wifismall = 2130837574;
			
			static Drawable()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f060001
			public const int AboutFadeIn = 2131099649;
			
			// aapt resource value: 0x7f060010
			public const int AboutFadeOut = 2131099664;
			
			// aapt resource value: 0x7f060000
			public const int AboutLayoutRoot = 2131099648;
			
			// aapt resource value: 0x7f06002b
			public const int AboutLinearLayout = 2131099691;
			
			// aapt resource value: 0x7f060014
			public const int AlwaysUseSelectedLanguageCheckBox = 2131099668;
			
			// aapt resource value: 0x7f06000e
			public const int AppDescription1 = 2131099662;
			
			// aapt resource value: 0x7f060002
			public const int AppNameAndVersionText = 2131099650;
			
			// aapt resource value: 0x7f060008
			public const int ButtonBuyFull = 2131099656;
			
			// aapt resource value: 0x7f06000a
			public const int ButtonFeedback = 2131099658;
			
			// aapt resource value: 0x7f06000c
			public const int ButtonOtherApps = 2131099660;
			
			// aapt resource value: 0x7f060005
			public const int ButtonRating = 2131099653;
			
			// aapt resource value: 0x7f06005b
			public const int ButtonRescan = 2131099739;
			
			// aapt resource value: 0x7f060052
			public const int ButtonRescanSmall = 2131099730;
			
			// aapt resource value: 0x7f060009
			public const int BuyFullText = 2131099657;
			
			// aapt resource value: 0x7f060003
			public const int EmailText = 2131099651;
			
			// aapt resource value: 0x7f060055
			public const int ImageViewAllOk = 2131099733;
			
			// aapt resource value: 0x7f060041
			public const int ImageViewCircleDns = 2131099713;
			
			// aapt resource value: 0x7f060048
			public const int ImageViewCircleHttp = 2131099720;
			
			// aapt resource value: 0x7f06004e
			public const int ImageViewCircleHttps = 2131099726;
			
			// aapt resource value: 0x7f06003b
			public const int ImageViewCircleOwnIp = 2131099707;
			
			// aapt resource value: 0x7f060056
			public const int ImageViewFail = 2131099734;
			
			// aapt resource value: 0x7f060032
			public const int ImageViewMobile = 2131099698;
			
			// aapt resource value: 0x7f060054
			public const int ImageViewNet = 2131099732;
			
			// aapt resource value: 0x7f060058
			public const int ImageViewScan = 2131099736;
			
			// aapt resource value: 0x7f060057
			public const int ImageViewSlow = 2131099735;
			
			// aapt resource value: 0x7f06003e
			public const int ImageViewWifi = 2131099710;
			
			// aapt resource value: 0x7f060011
			public const int LanguageSettingsLayoutRoot = 2131099665;
			
			// aapt resource value: 0x7f06000f
			public const int LinearLayoutAppDescription2 = 2131099663;
			
			// aapt resource value: 0x7f060007
			public const int LinearLayoutBuyFull = 2131099655;
			
			// aapt resource value: 0x7f060040
			public const int LinearLayoutCircleDns = 2131099712;
			
			// aapt resource value: 0x7f060047
			public const int LinearLayoutCircleHttp = 2131099719;
			
			// aapt resource value: 0x7f06004d
			public const int LinearLayoutCircleHttps = 2131099725;
			
			// aapt resource value: 0x7f06003a
			public const int LinearLayoutCircleOwnIp = 2131099706;
			
			// aapt resource value: 0x7f060042
			public const int LinearLayoutDns = 2131099714;
			
			// aapt resource value: 0x7f060043
			public const int LinearLayoutDnsBorder = 2131099715;
			
			// aapt resource value: 0x7f060049
			public const int LinearLayoutHttp = 2131099721;
			
			// aapt resource value: 0x7f06004a
			public const int LinearLayoutHttpBorder = 2131099722;
			
			// aapt resource value: 0x7f06004f
			public const int LinearLayoutHttps = 2131099727;
			
			// aapt resource value: 0x7f060050
			public const int LinearLayoutHttpsBorder = 2131099728;
			
			// aapt resource value: 0x7f060038
			public const int LinearLayoutIpBorder = 2131099704;
			
			// aapt resource value: 0x7f06002c
			public const int LinearLayoutLanguage = 2131099692;
			
			// aapt resource value: 0x7f060004
			public const int LinearLayoutRating = 2131099652;
			
			// aapt resource value: 0x7f06005a
			public const int LinearLayoutRescan = 2131099738;
			
			// aapt resource value: 0x7f060018
			public const int ListViewPicker = 2131099672;
			
			// aapt resource value: 0x7f06000d
			public const int OtherAppsText = 2131099661;
			
			// aapt resource value: 0x7f060006
			public const int RatingText = 2131099654;
			
			// aapt resource value: 0x7f060013
			public const int SelectLanguageButton = 2131099667;
			
			// aapt resource value: 0x7f06000b
			public const int SendFeedbackText = 2131099659;
			
			// aapt resource value: 0x7f06002d
			public const int SomeText2 = 2131099693;
			
			// aapt resource value: 0x7f060012
			public const int SwitchLanguageText = 2131099666;
			
			// aapt resource value: 0x7f060053
			public const int TableLayoutInfo = 2131099731;
			
			// aapt resource value: 0x7f060030
			public const int TextBlockNetworkInfo = 2131099696;
			
			// aapt resource value: 0x7f06002e
			public const int TextBlockOperator = 2131099694;
			
			// aapt resource value: 0x7f060031
			public const int TextBlockWifiInfo = 2131099697;
			
			// aapt resource value: 0x7f06002f
			public const int TextBlockWifiName = 2131099695;
			
			// aapt resource value: 0x7f06001a
			public const int TextLine1 = 2131099674;
			
			// aapt resource value: 0x7f06001b
			public const int TextLine2 = 2131099675;
			
			// aapt resource value: 0x7f06005c
			public const int TextRescan = 2131099740;
			
			// aapt resource value: 0x7f060035
			public const int TextView2G = 2131099701;
			
			// aapt resource value: 0x7f060034
			public const int TextView3G = 2131099700;
			
			// aapt resource value: 0x7f060033
			public const int TextView4G = 2131099699;
			
			// aapt resource value: 0x7f060044
			public const int TextViewDns = 2131099716;
			
			// aapt resource value: 0x7f060045
			public const int TextViewDnsSpeed = 2131099717;
			
			// aapt resource value: 0x7f06004b
			public const int TextViewHttpSpeed = 2131099723;
			
			// aapt resource value: 0x7f060051
			public const int TextViewHttpsSpeed = 2131099729;
			
			// aapt resource value: 0x7f060039
			public const int TextViewIpAdress = 2131099705;
			
			// aapt resource value: 0x7f06003f
			public const int TextViewOwnUrl = 2131099711;
			
			// aapt resource value: 0x7f060059
			public const int TextViewStatus = 2131099737;
			
			// aapt resource value: 0x7f06003c
			public const int ViewLineDns = 2131099708;
			
			// aapt resource value: 0x7f060046
			public const int ViewLineHttp = 2131099718;
			
			// aapt resource value: 0x7f06004c
			public const int ViewLineHttps = 2131099724;
			
			// aapt resource value: 0x7f060036
			public const int ViewLineMobile = 2131099702;
			
			// aapt resource value: 0x7f06003d
			public const int ViewLineWifi = 2131099709;
			
			// aapt resource value: 0x7f060037
			public const int ViewSpacer = 2131099703;
			
			// aapt resource value: 0x7f06002a
			public const int button_confirmation_cancel = 2131099690;
			
			// aapt resource value: 0x7f060019
			public const int button_listpicker_cancel = 2131099673;
			
			// aapt resource value: 0x7f060029
			public const int button_message_ok = 2131099689;
			
			// aapt resource value: 0x7f060027
			public const int checkBoxMessageHide = 2131099687;
			
			// aapt resource value: 0x7f060023
			public const int imageview_message_icon = 2131099683;
			
			// aapt resource value: 0x7f06001e
			public const int layoutmain = 2131099678;
			
			// aapt resource value: 0x7f060022
			public const int linearLayout1 = 2131099682;
			
			// aapt resource value: 0x7f060025
			public const int linearLayout2 = 2131099685;
			
			// aapt resource value: 0x7f060026
			public const int linearLayout3 = 2131099686;
			
			// aapt resource value: 0x7f060028
			public const int linearLayout4 = 2131099688;
			
			// aapt resource value: 0x7f06001d
			public const int linearlayout_ad_container = 2131099677;
			
			// aapt resource value: 0x7f060016
			public const int list_picker_border = 2131099670;
			
			// aapt resource value: 0x7f060015
			public const int list_picker_root = 2131099669;
			
			// aapt resource value: 0x7f06001c
			public const int main_layout = 2131099676;
			
			// aapt resource value: 0x7f06001f
			public const int pager = 2131099679;
			
			// aapt resource value: 0x7f060021
			public const int popup_message_border = 2131099681;
			
			// aapt resource value: 0x7f060020
			public const int popup_message_root = 2131099680;
			
			// aapt resource value: 0x7f060017
			public const int textview_listpicker_message = 2131099671;
			
			// aapt resource value: 0x7f060024
			public const int textview_message = 2131099684;
			
			// aapt resource value: 0x7f06005d
			public const int AdContainerTabLayout = 2131099741;
			
			static Id()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int AboutLayout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int LanguageSettingsLayout = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ListPicker = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ListPickerItem = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int Main = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int MessageLayout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int TabAbout = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int TabSettings = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int TabSpeed = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int TabStatus = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int ActivityMainTabs = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int FragmentTabSpeed = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int FragmentTabStatus = 2130903052;
			
			static Layout()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello = 2130968576;
			
			static String()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f050000
			public const int Theme_Splash = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int button_text = 2131034113;
			
			static Style()
			{
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
