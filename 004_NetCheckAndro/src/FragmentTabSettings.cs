/*
 * Builds the Settings tab. It inflates the TabSettings layout and places the controls returned by
 * LanguageSettings.GetControls inside its LinearLayoutLanguage container.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Framework.Andro;
using Framework.Andro.Common.Ui;
using Android.Widget;

namespace NetCheck.Andro
{
	public class FragmentTabSettings : Android.Support.V4.App.Fragment
	{
		public override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            // The view is not attached here (false), because Android attaches the view returned by
            // OnCreateView itself.
            View view = inflater.Inflate(Resource.Layout.TabSettings, container, false);
            View settings = LanguageSettings.GetControls();
            view.FindViewById<LinearLayout>(Resource.Id.LinearLayoutLanguage).AddView(settings);
            return view;
		}
	}
}
