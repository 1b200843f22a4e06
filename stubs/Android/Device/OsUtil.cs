// Stand-in for the Android platform: Build (Android.OS) from the device state and Log (Android.Util) to standard error.
using System;
using Android.Stubs;

namespace Android.OS
{
    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            public static string Release
            {
                get { return Device.State.Build.Release; }
            }
        }
    }
}

namespace Android.Util
{
    /// <summary>
    /// Writes "log: TAG: message" lines to standard error.
    /// </summary>
    public sealed class Log : Java.Lang.Object
    {
        public static int Debug(string tag, string msg)
        {
            return Write(tag, msg);
        }

        public static int Info(string tag, string msg)
        {
            return Write(tag, msg);
        }

        private static int Write(string a_Tag, string a_Message)
        {
            var l_Line = "log: " + a_Tag + ": " + a_Message;
            Console.Error.WriteLine(l_Line);
            return l_Line.Length;
        }
    }
}
