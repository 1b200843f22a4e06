// Stand-in for the Android device: its console boots the app and runs the host commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Stubs;
using Android.Widget;

namespace Host
{
    /// <summary>
    /// Boots the app on the device stand-in and runs one console command at a time, each after the
    /// UI thread has gone idle. The Program and the tests start the app the same way.
    /// </summary>
    public static class DeviceHost
    {
        /// <summary>
        /// stubs/Host/device.json, as copied beside the program.
        /// </summary>
        public static string DefaultDevicePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "device.json"); }
        }

        /// <summary>
        /// Installs the app (its Resource class and the folder holding Resources/ and Assets/), loads
        /// the device state, makes the app's data folder and starts the MainLauncher activity.
        /// </summary>
        public static void Boot(string a_DevicePath)
        {
            var l_App = typeof(NetCheck.Andro.Resource).Assembly;
            AppPackage.Register(Path.GetDirectoryName(l_App.Location), typeof(NetCheck.Andro.Resource));
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            Device.Load(a_DevicePath);
            // A phone always gives the app its data folder ($XDG_DATA_HOME, else $HOME/.local/share).
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify));
            // The app keeps pool threads asleep in polling loops; enough threads up front keep its
            // hops through the pool (e.g. to show a popup) from waiting on slow thread injection.
            ThreadPool.GetMinThreads(out var l_Workers, out var l_Ports);
            ThreadPool.SetMinThreads(Math.Max(l_Workers, 32), l_Ports);
            var l_Launcher = l_App.GetTypes().Single(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            UiThread.Post(() => Screen.Start(l_Launcher));
            UiThread.WaitIdle();
        }

        /// <summary>
        /// Runs one command line and returns what it prints (empty for most commands).
        /// </summary>
        public static string Execute(string a_Command)
        {
            Settle();
            var l_Parts = a_Command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (l_Parts.Length == 0 ? "" : l_Parts[0])
                {
                    case "":
                        return "";
                    case "dump":
                        return OnUi(Screen.Dump);
                    case "tap":
                        return OnUi(() => Tap(l_Parts[1]));
                    case "tab":
                        return OnUi(() => Tab(int.Parse(l_Parts[1])));
                    case "pick":
                        return OnUi(() => Pick(int.Parse(l_Parts[1])));
                    case "set":
                        Device.Set(l_Parts[1], l_Parts[2]);
                        UiThread.WaitIdle();
                        return "";
                    case "wait":
                        Thread.Sleep(int.Parse(l_Parts[1]));
                        return "";
                    case "back":
                        return OnUi(() => { Screen.Back(); return ""; });
                    case "home":
                        return OnUi(() => { Screen.Home(); return ""; });
                    case "quit":
                        return OnUi(() => { Screen.Quit(); return ""; });
                    default:
                        return "unknown command: " + a_Command + "\n";
                }
            }
            catch (Exception l_Exception)
            {
                return "error: " + l_Exception.Message + "\n";
            }
        }

        private static string Tap(string a_IdName)
        {
            var l_View = Screen.FindShown(a_IdName);
            if (l_View == null) return "tap: no view " + a_IdName + " is shown\n";
            if (!l_View.Enabled) return "tap: " + a_IdName + " is disabled\n";
            l_View.PerformClick();
            return "";
        }

        private static string Tab(int a_Index)
        {
            var l_TabHost = Screen.Current == null ? null : Screen.Current.FindViewById<TabHost>(Android.Resource.Id.TabHost);
            var l_Tab = l_TabHost == null || l_TabHost.TabWidget == null ? null : l_TabHost.TabWidget.GetChildTabViewAt(a_Index);
            if (l_Tab == null) return "tab: no tab " + a_Index + "\n";
            l_Tab.PerformClick();
            return "";
        }

        private static string Pick(int a_Index)
        {
            var l_List = Screen.FindShown("ListViewPicker") as ListView;
            var l_Item = l_List == null ? null : l_List.GetChildAt(a_Index);
            if (l_Item == null) return "pick: no item " + a_Index + " in an open list picker\n";
            l_List.PerformItemClick(l_Item, a_Index, l_List.Adapter.GetItemId(a_Index));
            return "";
        }

        /// <summary>
        /// Waits for the UI thread to go idle, gives work the app has handed to the thread pool a
        /// moment to post to it, and waits for idle again.
        /// </summary>
        private static void Settle()
        {
            UiThread.WaitIdle();
            Thread.Sleep(100);
            UiThread.WaitIdle();
        }

        /// <summary>
        /// Runs the step on the UI thread and waits until the thread is idle again.
        /// </summary>
        private static string OnUi(Func<string> a_Step)
        {
            var l_Result = "";
            using (var l_Done = new ManualResetEventSlim())
            {
                UiThread.Post(() =>
                {
                    try
                    {
                        l_Result = a_Step();
                    }
                    finally
                    {
                        l_Done.Set();
                    }
                });
                l_Done.Wait();
            }
            UiThread.WaitIdle();
            return l_Result;
        }
    }
}
