/*
 * Exposes the current Context and Activity as read-only pass-throughs to GlobalObjects, so both
 * are null until SetGlobalObjects has been called.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Framework
{
    public class AndroidGlobal
    {
        public static Context Context
        {
            get { return GlobalObjects.CurrentContext; }
        }

        public static Activity Activity
        {
            get { return GlobalObjects.CurrentActivity; }
        }
    }
}
