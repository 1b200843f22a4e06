// Stand-in for the Google Analytics SDK: the tracker logs each hit and sends nothing.
using System.Collections.Generic;
using System.Linq;
using GoogleAnalytics.Core;

namespace GoogleAnalytics
{
    public sealed class EasyTracker
    {
        private static readonly Tracker s_Tracker = new Tracker();

        public static Tracker GetTracker()
        {
            return s_Tracker;
        }
    }

    public sealed class Tracker
    {
        internal Tracker()
        {
        }

        public void SendEvent(string category, string action, string label, long value)
        {
            Send(new Payload("event", new Dictionary<string, string> { { "ec", category }, { "ea", action }, { "el", label }, { "ev", value.ToString() } }));
        }

        public void SendView(string screenName)
        {
            Send(new Payload("screenview", new Dictionary<string, string> { { "cd", screenName } }));
        }

        /// <summary>
        /// Logs the hit as "hit: t=event ec=.. ea=.."; parameters without a value are left out.
        /// </summary>
        private static void Send(Payload a_Payload)
        {
            Android.Util.Log.Info("GoogleAnalytics", "hit: t=" + a_Payload.HitType + string.Concat(a_Payload.Parameters.Where(p => p.Value != null).Select(p => " " + p.Key + "=" + p.Value)));
        }
    }
}

namespace GoogleAnalytics.Core
{
    /// <summary>
    /// One hit: its type and its measurement parameters.
    /// </summary>
    public sealed class Payload
    {
        public Payload(string hitType, IDictionary<string, string> parameters)
        {
            HitType = hitType;
            Parameters = parameters;
        }

        public string HitType { get; private set; }

        public IDictionary<string, string> Parameters { get; private set; }
    }

    public struct Dimensions
    {
        public Dimensions(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }
    }
}
