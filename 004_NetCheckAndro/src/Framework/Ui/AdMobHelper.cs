using Android.App;
using Android.Gms.Ads;
using Android.Views;

namespace Framework.Ui
{
	/// <summary>
	/// Creates the banner view and asks it for an ad.
	/// </summary>
	public static class AdMobHelper
	{
		public static View CreateAdView(Activity a_Activity, string a_AdUnitId)
		{
			var l_AdView = new AdView(a_Activity);
			l_AdView.AdSize = AdSize.SmartBanner;
			l_AdView.AdUnitId = a_AdUnitId;
			return l_AdView;
		}

		/// <summary>
		/// a_AdView must be a view made by CreateAdView.
		/// </summary>
		public static void RequestFreshAd(View a_AdView)
		{
			((AdView)a_AdView).LoadAd(new AdRequest.Builder().Build());
		}
	}
}
