/*
 * Launcher activity that shows the splash theme and immediately starts ActivityMain as a new task.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace NetCheck.Andro
{
	
	
	/// <summary>
	/// MainLauncher makes this the entry point, and NoHistory keeps it out of the back stack, so
	/// Back from ActivityMain does not return here.
	/// </summary>
	[Activity(ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true, NoHistory = true, Theme = "@style/Theme.Splash", Icon = "@drawable/icon")]
	public class SplashActivity : Activity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// Requesting NoTitle must come before any content is set on the window.
			RequestWindowFeature(WindowFeatures.NoTitle);
			try
			{
				Intent intent = new Intent(this.ApplicationContext, typeof(ActivityMain));
				intent.SetFlags(ActivityFlags.NewTask);
				StartActivity(intent);
			}
			catch (Exception) { }
		}
	}
}
