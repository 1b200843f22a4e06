/*
 * Builds the About tab. It inflates the TabAbout layout, gets the shared about-page controls from
 * AboutPage, and adds them to the AboutLinearLayout container.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NetCheck.Andro
{
	public class FragmentTabAbout : Android.Support.V4.App.Fragment
	{
		Android.Views.View _LayoutMain = null;
	
		public override void OnCreate(Bundle bundle)
		{ 
			base.OnCreate(bundle);
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Passing false for attachToRoot leaves it to the fragment manager to attach the view
			// to the container.
			_LayoutMain = inflater.Inflate(Resource.Layout.TabAbout, container, false);
			// The descriptions are passed as delegates, so AboutPage reads the texts only when it
			// calls them.
			View view = Framework.Andro.Common.Ui.AboutPage.GetControls(() => { return App.Resource.AppText.AppDescription1Android; }, () => { return App.Resource.AppText.AppDescription2Android; });
			_LayoutMain.FindViewById<LinearLayout>(Resource.Id.AboutLinearLayout).AddView(view);
			return _LayoutMain;
		}
	}
}
