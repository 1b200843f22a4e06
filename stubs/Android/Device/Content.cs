// Stand-in for the Android platform: intents, intent filters and broadcast receivers (Android.Content).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        private readonly Dictionary<string, object> _Extras = new Dictionary<string, object>();

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        public string Action { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// Stand-in: the activity class an explicit intent starts (null for an action intent).
        /// </summary>
        public Type ActivityType { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            _Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            _Extras[name] = value;
            return this;
        }

        /// <summary>
        /// Unlike Android, whose setType clears any data uri set before, this stub keeps Data, so
        /// an intent built with a uri and then SetType carries both.
        /// </summary>
        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        /// <summary>
        /// action=.. data=.. type=.. extras={name=value, name=[a, b]}
        /// </summary>
        public override string ToString()
        {
            // Android's Intent.toString prints "Intent { act=.. dat=.. }" and marks extras only as
            // "(has extras)"; this stub prints its own layout and lists the value of every extra.
            var l_Extras = _Extras.Select(e => e.Key + "=" + (e.Value is string[] l_Array ? "[" + string.Join(", ", l_Array) + "]" : e.Value));
            return "action=" + Action + " data=" + Data + " type=" + Type + " extras={" + string.Join(", ", l_Extras) + "}";
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 268435456
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _Actions = new List<string>();

        public IntentFilter(string action)
        {
            _Actions.Add(action);
        }

        public bool HasAction(string action)
        {
            return _Actions.Contains(action);
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Stand-in: only passed on to Settings.Secure.GetString.
    /// </summary>
    public class ContentResolver : Java.Lang.Object
    {
    }
}
