/*
 * Fills the static AppInfo settings with this app's title, free flag, contact email and service
 * keys. InitAppInfo must run before any code reads AppInfo.
 */
using Framework;
using Framework.Andro.Common;

namespace NetCheck.Andro
{
	public class ThisAppInfo
	{
	    static public void InitAppInfo()
		{
			AppInfo.AppTitle = "Net Check";
			AppInfo.AppTitleInternal = "NetCheck.Android";		
			AppInfo.IsFree = true;
			// The same single address serves warning, feedback and exception mail.
			string email = "feedback@appmaker.example";
			AppInfo.WarningEmail = email;
			AppInfo.FeedbackEmail = email;
			AppInfo.ExceptionEmail = email;
			AppInfo.ValreLinAppKey = "YOUR_APP_KEY";
			AppInfo.ValreLinAccountKey = "YOUR_ACCOUNT_KEY";
			AppInfo.GoogleAdUnitId = "YOUR_AD_UNIT_ID";
			AppInfo.GoogleAnalyticsTrackingId = "YOUR_TRACKING_ID";
    	}
	}
}
