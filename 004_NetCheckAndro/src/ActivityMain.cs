/*
 * Hosts the app's main portrait screen: a tab host backed by a fragment pager with status,
 * settings and about tabs, plus an ad banner that is added on request. The constructor sets up
 * language and app info, and OnCreate builds the tabs and then runs the custom init step. A
 * language change re-labels the tabs by position, so those positions must follow the order in
 * which the tabs were added.
 */
using System;
using System.Net;
using Common.App.Resource;
using App.Resource;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Net;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Framework;
using Framework.Base;
using Framework.Ui;

using Object = Java.Lang.Object;
using Runnable = Java.Lang.Runnable;
using Uri = Android.Net.Uri;

namespace NetCheck.Andro
{
	[Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class ActivityMain : FragmentActivityBase
	{
		/// <summary>
		/// Set in the constructor to the most recently constructed activity, so other code can
		/// reach the running screen statically.
		/// </summary>
		public static ActivityMain Instance;
		private TabHost _TabHost;
		private TabFragmentPager _TabFragmentPager;
		/// <summary>
		/// Static so CurrentViewPager can expose the pager without an instance; it holds whatever
		/// the last CreateTabs call found.
		/// </summary>
		private static ViewPager _ViewPager;
		private static View _AdView;

		public static ViewPager CurrentViewPager
		{
			get { return _ViewPager; }
		}

		public ActivityMain()
		{
			Instance = this;
			AppText.Instance.SetLanguage(CommonText.Instance.CurrentLanguageCode);
			ThisAppInfo.InitAppInfo();
			CommonText.OnLanguageChange += a_Language => { AppText.Instance.SetLanguage(a_Language); };
			// Automatic init is switched off here because OnCreate calls CustomInitValreLin
			// itself, after the tabs exist.
			AutoInitValreLin = false;
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			RequestWindowFeature(WindowFeatures.NoTitle);
			SetContentView(Resource.Layout.ActivityMainTabs);
			CreateTabs();
			CustomInitValreLin();
		}

		protected override void OnDestroy()
		{
			CommonText.OnLanguageChange -= CommonTextOnLanguageChange;
			base.OnDestroy();
		}

		private void CreateTabs()
		{
			_TabHost = FindViewById<TabHost>(Android.Resource.Id.TabHost);
			_TabHost.Setup();

			_ViewPager = FindViewById<ViewPager>(Resource.Id.pager);
			// A limit of 3 keeps up to three pages on each side alive, so all three tabs stay
			// created while swiping.
			_ViewPager.OffscreenPageLimit = 3;
			_TabFragmentPager = new TabFragmentPager(this, _TabHost, _ViewPager);

			_TabFragmentPager.AddTab("status", AppText.PivotItemStatus, typeof (FragmentTabStatus));

			_TabFragmentPager.AddTab("settings", CommonText.Settings, typeof (FragmentTabSettings));
			_TabFragmentPager.AddTab("about", CommonText.AboutTitle, typeof (FragmentTabAbout));

			int ScreenHeight = AndroidGlobal.Activity.Window.WindowManager.DefaultDisplay.Height;
			// Each later check overrides the earlier ones, so the largest threshold not above the
			// screen height wins: 1050 gives 55, and anything under 480 keeps 25.
			int TabHeight = 25;
			if (ScreenHeight >= 480) TabHeight = 30;
			if (ScreenHeight >= 600) TabHeight = 35;
			if (ScreenHeight >= 700) TabHeight = 40;
			if (ScreenHeight >= 800) TabHeight = 45;
			if (ScreenHeight >= 900) TabHeight = 50;
			if (ScreenHeight >= 1000) TabHeight = 55;
			if (ScreenHeight >= 1100) TabHeight = 60;
			if (ScreenHeight >= 1200) TabHeight = 65;
			if (ScreenHeight >= 1300) TabHeight = 70;
			if (ScreenHeight >= 1400) TabHeight = 75;
			if (ScreenHeight >= 1500) TabHeight = 80;
			_TabFragmentPager.Height = TabHeight;
			
			CommonText.OnLanguageChange += CommonTextOnLanguageChange;
		}

		/// <summary>
		/// The null check means the banner is built at most once while the static field holds it.
		/// It is placed in the current activity's AdContainerTabLayout with a 3-pixel top margin,
		/// then a fresh ad is requested.
		/// </summary>
		public static void CreateAdView()
		{
			if (_AdView == null)
			{
				_AdView = AdMobHelper.CreateAdView(GlobalObjects.CurrentActivity, AppInfo.GoogleAdUnitId);
				LinearLayout AdContainer = GlobalObjects.CurrentActivity.FindViewById<LinearLayout>(Resource.Id.AdContainerTabLayout);
				AdContainer.AddView(_AdView, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
				{
					TopMargin = 3
				});
				AdMobHelper.RequestFreshAd(_AdView);
			}
		}

		private void CommonTextOnLanguageChange(string a_Language)
		{
			// Indices 0, 1 and 2 match the AddTab order in CreateTabs: status, settings, about.
			_TabFragmentPager.SetTabText(AppText.PivotItemStatus, 0);
			_TabFragmentPager.SetTabText(CommonText.Settings, 1);
			_TabFragmentPager.SetTabText(CommonText.AboutTitle, 2);
		}

		void ButtonOnClick(object a_Sender, EventArgs a_EventArgs)
		{
			Dns.BeginGetHostEntry(DateTime.Now.Ticks + ".dranevan.com", a_AsyncResult =>
				{
					IPAddress ip = Dns.EndGetHostEntry(a_AsyncResult).AddressList[0];
				},
				null);
		}
	}

	public class FragmentTabSpeed : Android.Support.V4.App.Fragment
	{

		public override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View Result = inflater.Inflate(Resource.Layout.FragmentTabSpeed, container, false);

			CommonText.OnLanguageChange += a_Language => { ApplyTexts(); };
			ApplyTexts();

			return Result;
		}
		private void ApplyTexts()
		{
		}
	}

}
