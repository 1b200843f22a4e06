// Stand-in for the Android platform: contexts, activities and the application (Android.App, Android.Content, Android.Content.PM).
using System;
using Android.Content.Res;
using Android.OS;
using Android.Stubs;
using Android.Views;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string WindowService = "window";
        public const string ConnectivityService = "connectivity";
        public const string WifiService = "wifi";
        public const string TelephonyService = "phone";

        private static readonly ContentResolver s_ContentResolver = new ContentResolver();

        public virtual Context ApplicationContext
        {
            get { return Android.App.Application.Context; }
        }

        public virtual Resources Resources
        {
            get { return Resources.Instance; }
        }

        public virtual AssetManager Assets
        {
            get { return AssetManager.Instance; }
        }

        public virtual string PackageName
        {
            get { return AppPackage.PackageName; }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return s_ContentResolver; }
        }

        /// <summary>
        /// The layout inflater and window manager; the device's services otherwise (null if unknown).
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LayoutInflaterService:
                    return LayoutInflater.From(this);
                case WindowService:
                    return (Java.Lang.Object)Window.Instance.WindowManager;
                default:
                    return (Java.Lang.Object)Device.GetSystemService(name);
            }
        }

        /// <summary>
        /// An intent naming an activity class starts it on the UI thread; an action intent goes to
        /// the device.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            // Flags are not checked here, while Android can throw when a context that is not an
            // activity starts one without NewTask.
            if (intent.ActivityType != null)
            {
                var l_Type = intent.ActivityType;
                UiThread.Post(() => Screen.Start(l_Type));
            }
            else
                Device.Send(intent);
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Device.RegisterReceiver(receiver, filter);
            // Always null, and nothing is delivered at registration; Android returns the last
            // sticky broadcast that matches the filter and hands it to the receiver at once, as it
            // does for the sticky CONNECTIVITY_CHANGE.
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            Device.UnregisterReceiver(receiver);
        }
    }

    public class ContextWrapper : Context
    {
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
    }

    public sealed class Application : Android.Content.ContextWrapper
    {
        private static readonly Application s_Context = new Application();

        private Application()
        {
        }

        /// <summary>
        /// The app context.
        /// </summary>
        public static Android.Content.Context Context
        {
            get { return s_Context; }
        }
    }

    /// <summary>
    /// Made and driven by the screen (Android.Stubs.Screen) on the UI thread.
    /// </summary>
    public class Activity : Android.Content.ContextWrapper
    {
        internal View ContentView { get; private set; }

        /// <summary>
        /// These bodies do nothing, and nothing checks that overrides call them; Android throws
        /// SuperNotCalledException when a lifecycle override skips the base call.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnStop()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        public Window Window
        {
            get { return Android.Views.Window.Instance; }
        }

        public IWindowManager WindowManager
        {
            get { return Android.Views.Window.Instance.WindowManager; }
        }

        public LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(this); }
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            // Ignores featureId and the call order; Android throws AndroidRuntimeException when a
            // feature is requested after the content view is set.
            return true;
        }

        public void SetContentView(int layoutResID)
        {
            ContentView = LayoutInflater.Inflate(layoutResID, null);
        }

        public View FindViewById(int id)
        {
            return ContentView == null ? null : ContentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            UiThread.Run(action);
        }
    }
}
