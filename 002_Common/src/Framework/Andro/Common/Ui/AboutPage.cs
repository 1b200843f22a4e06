using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using App.Resource;
using Framework.Base;

namespace Framework.Andro.Common.Ui
{
    /// <summary>
    /// The about page: app name and version, feedback address, the two descriptions and the store
    /// and feedback buttons.
    /// </summary>
    public static class AboutPage
    {
        /// <summary>
        /// The descriptions are read through the delegates whenever the texts are applied, so they
        /// follow a language change.
        /// </summary>
        public static View GetControls(Func<string> a_Description1, Func<string> a_Description2)
        {
            var l_Layout = ((LayoutInflater)AndroidGlobal.Activity.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.AboutLayout, null);
            var l_Description1 = l_Layout.FindViewById<TextView>(Resource.Id.AppDescription1);
            var l_Description2 = new TextView(AndroidGlobal.Activity);
            l_Layout.FindViewById<LinearLayout>(Resource.Id.LinearLayoutAppDescription2).AddView(l_Description2);

            l_Layout.FindViewById<TextView>(Resource.Id.AppNameAndVersionText).Text = AppInfo.AppTitle + " " + AppInfo.AppVersion;
            l_Layout.FindViewById<TextView>(Resource.Id.EmailText).Text = AppInfo.FeedbackEmail;

            // Only a free app that has a full version offers it.
            if (!(AppInfo.IsFree && AppInfo.HasFullVersion))
                l_Layout.FindViewById<LinearLayout>(Resource.Id.LinearLayoutBuyFull).Visibility = ViewStates.Gone;
            // AppInfo names no publisher, so there is no store search for other apps to offer.
            l_Layout.FindViewById<Button>(Resource.Id.ButtonOtherApps).Visibility = ViewStates.Gone;
            l_Layout.FindViewById<TextView>(Resource.Id.OtherAppsText).Visibility = ViewStates.Gone;

            l_Layout.FindViewById<Button>(Resource.Id.ButtonRating).Click += (a_Sender, a_Args) => FragmentActivityBase.OpenMarketplace();
            l_Layout.FindViewById<Button>(Resource.Id.ButtonBuyFull).Click += (a_Sender, a_Args) => FragmentActivityBase.OpenMarketplace(AppInfo.FullVersionShopId);
            l_Layout.FindViewById<Button>(Resource.Id.ButtonFeedback).Click += (a_Sender, a_Args) => FragmentActivityBase.CreateEmail(AppInfo.FeedbackEmail, AppInfo.AppTitle + " " + AppInfo.AppVersion, string.Empty);

            Action l_ApplyTexts = () =>
            {
                l_Description1.Text = a_Description1();
                l_Description2.Text = a_Description2();
                l_Layout.FindViewById<TextView>(Resource.Id.RatingText).Text = CommonText.AboutRateApp;
                l_Layout.FindViewById<TextView>(Resource.Id.BuyFullText).Text = CommonText.AboutBuyFull;
                l_Layout.FindViewById<TextView>(Resource.Id.SendFeedbackText).Text = CommonText.AboutFeedback;
            };
            CommonText.OnLanguageChange += a_Language => l_ApplyTexts();
            l_ApplyTexts();
            return l_Layout;
        }
    }
}
