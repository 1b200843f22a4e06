#pragma warning disable 1591

namespace Framework.Andro.Common {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable {
			
			public static int checkmark = 2130837510;
			
			public static int delete = 2130837521;
			
			public static int dialogborder = 2130837522;
			
			public static int fade_in = 2130837525;
			
			public static int fade_out = 2130837526;
			
			public static int help = 2130837527;
			
			public static int info = 2130837529;
			
			public static int like = 2130837531;
			
			public static int redborder = 2130837540;
			
			public static int roundbutton = 2130837541;
			
			public static int roundbutton_disabled = 2130837542;
			
			public static int roundbutton_light = 2130837543;
			
			public static int warning = 2130837546;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Layout {
			
			public static int AboutLayout = 2130903040;
			
			public static int LanguageSettingsLayout = 2130903041;
			
			public static int ListPicker = 2130903042;
			
			public static int ListPickerItem = 2130903043;
			
			public static int MessageLayout = 2130903045;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Id {
			
			public static int AboutFadeIn = 2131099649;
			
			public static int AboutFadeOut = 2131099664;
			
			public static int AboutLayoutRoot = 2131099648;
			
			public static int AlwaysUseSelectedLanguageCheckBox = 2131099668;
			
			public static int AppDescription1 = 2131099662;
			
			public static int AppNameAndVersionText = 2131099650;
			
			public static int ButtonBuyFull = 2131099656;
			
			public static int ButtonFeedback = 2131099658;
			
			public static int ButtonOtherApps = 2131099660;
			
			public static int ButtonRating = 2131099653;
			
			public static int BuyFullText = 2131099657;
			
			public static int EmailText = 2131099651;
			
			public static int LanguageSettingsLayoutRoot = 2131099665;
			
			public static int LinearLayoutAppDescription2 = 2131099663;
			
			public static int LinearLayoutBuyFull = 2131099655;
			
			public static int LinearLayoutRating = 2131099652;
			
			public static int ListViewPicker = 2131099672;
			
			public static int OtherAppsText = 2131099661;
			
			public static int RatingText = 2131099654;
			
			public static int SelectLanguageButton = 2131099667;
			
			public static int SendFeedbackText = 2131099659;
			
			public static int SwitchLanguageText = 2131099666;
			
			public static int TextLine1 = 2131099674;
			
			public static int TextLine2 = 2131099675;
			
			public static int button_confirmation_cancel = 2131099690;
			
			public static int button_listpicker_cancel = 2131099673;
			
			public static int button_message_ok = 2131099689;
			
			public static int checkBoxMessageHide = 2131099687;
			
			public static int imageview_message_icon = 2131099683;
			
			public static int linearLayout1 = 2131099682;
			
			public static int linearLayout2 = 2131099685;
			
			public static int linearLayout3 = 2131099686;
			
			public static int linearLayout4 = 2131099688;
			
			public static int list_picker_border = 2131099670;
			
			public static int list_picker_root = 2131099669;
			
			public static int popup_message_border = 2131099681;
			
			public static int popup_message_root = 2131099680;
			
			public static int textview_listpicker_message = 2131099671;
			
			public static int textview_message = 2131099684;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class String {
			
			public static int Hello = 2130968576;
			
			public static int ApplicationName = 2130968577;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
