// Stand-in for the Android device: its state (from a JSON file, changed by the host), system services, receivers and intents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.Json.Serialization;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.Telephony;

namespace Android.Stubs
{
    /// <summary>
    /// The device the app runs on. Every Android service of the stand-in reads its values from State.
    /// </summary>
    public static class Device
    {
        private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web) { Converters = { new JsonStringEnumConverter() } };
        private static readonly List<KeyValuePair<BroadcastReceiver, IntentFilter>> s_Receivers = new List<KeyValuePair<BroadcastReceiver, IntentFilter>>();
        private static readonly ConnectivityManager s_ConnectivityManager = new ConnectivityManager();
        private static readonly WifiManager s_WifiManager = new WifiManager();
        private static readonly TelephonyManager s_TelephonyManager = new TelephonyManager();

        public static DeviceState State { get; private set; } = new DeviceState();

        /// <summary>
        /// The last action intent an app on the device took.
        /// </summary>
        public static Intent LastIntent { get; private set; }

        public static int DisplayWidth
        {
            get { return State.Display.Width; }
        }

        public static int DisplayHeight
        {
            get { return State.Display.Height; }
        }

        public static float Density
        {
            get { return State.Display.Density; }
        }

        public static void Load(string a_JsonPath)
        {
            State = JsonSerializer.Deserialize<DeviceState>(File.ReadAllText(a_JsonPath), s_JsonOptions);
        }

        /// <summary>
        /// Sets one value by its dotted key (section.property, e.g. "wifi.connected"); a change of the
        /// wifi or mobile section broadcasts ConnectivityManager.ConnectivityAction.
        /// </summary>
        public static void Set(string a_Key, string a_Value)
        {
            var l_Parts = a_Key.Split('.');
            var l_Section = l_Parts.Length == 2 ? typeof(DeviceState).GetProperty(l_Parts[0], System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) : null;
            var l_Property = l_Section == null ? null : l_Section.PropertyType.GetProperty(l_Parts[1], System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            if (l_Property == null)
            {
                throw new ArgumentException("Unknown device key: " + a_Key);
            }

            var l_Type = l_Property.PropertyType;
            object l_Value = l_Type == typeof(string) ? a_Value : l_Type.IsEnum ? Enum.Parse(l_Type, a_Value, true) : Convert.ChangeType(a_Value, l_Type, System.Globalization.CultureInfo.InvariantCulture);
            l_Property.SetValue(l_Section.GetValue(State), l_Value);

            if (l_Section.Name == nameof(DeviceState.Wifi) || l_Section.Name == nameof(DeviceState.Mobile))
            {
                Broadcast(new Intent(ConnectivityManager.ConnectivityAction));
            }
        }

        /// <summary>
        /// Null for a service the device does not offer.
        /// </summary>
        public static object GetSystemService(string a_Name)
        {
            switch (a_Name)
            {
                case "connectivity":
                    return s_ConnectivityManager;
                case "wifi":
                    return s_WifiManager;
                case "phone":
                    return s_TelephonyManager;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hands an action intent to the apps of the device: prints and keeps it. The device has no
        /// store, so a market:// link finds no activity.
        /// </summary>
        public static void Send(Intent a_Intent)
        {
            if (a_Intent.Data != null && a_Intent.Data.Scheme == "market")
            {
                throw new ActivityNotFoundException("No Activity found to handle Intent { " + a_Intent + " }");
            }
            Console.WriteLine("intent: " + a_Intent);
            LastIntent = a_Intent;
        }

        public static void RegisterReceiver(BroadcastReceiver a_Receiver, IntentFilter a_Filter)
        {
            lock (s_Receivers)
            {
                s_Receivers.Add(new KeyValuePair<BroadcastReceiver, IntentFilter>(a_Receiver, a_Filter));
            }
        }

        /// <summary>
        /// Removes every registration of the receiver, whatever its filter.
        /// </summary>
        public static void UnregisterReceiver(BroadcastReceiver a_Receiver)
        {
            lock (s_Receivers)
            {
                if (s_Receivers.RemoveAll(r => r.Key == a_Receiver) == 0)
                {
                    throw new ArgumentException("Receiver not registered: " + a_Receiver);
                }
            }
        }

        /// <summary>
        /// Posts OnReceive to the UI thread once per registration whose filter has the intent's action.
        /// </summary>
        private static void Broadcast(Intent a_Intent)
        {
            lock (s_Receivers)
            {
                foreach (var l_Registration in s_Receivers)
                {
                    if (l_Registration.Value.HasAction(a_Intent.Action))
                    {
                        var l_Receiver = l_Registration.Key;
                        UiThread.Post(() => l_Receiver.OnReceive(Android.App.Application.Context, a_Intent));
                    }
                }
            }
        }
    }

    /// <summary>
    /// What the device is and which links it has; loaded from JSON with camelCase names, enums by name.
    /// </summary>
    public class DeviceState
    {
        public WifiState Wifi { get; set; } = new WifiState();
        public MobileState Mobile { get; set; } = new MobileState();
        public TelephonyState Telephony { get; set; } = new TelephonyState();
        public DisplayState Display { get; set; } = new DisplayState();
        public BuildState Build { get; set; } = new BuildState();
        public SecureState Secure { get; set; } = new SecureState();

        public class WifiState
        {
            public bool Available { get; set; }
            public bool Connected { get; set; }
            public bool Connecting { get; set; }
            public string Ssid { get; set; }
            /// <summary>Mbps.</summary>
            public int LinkSpeed { get; set; }
            /// <summary>Dotted IPv4 address.</summary>
            public string Ip { get; set; }

            /// <summary>
            /// The address as Android gives it: an int in network byte order, read on a little-endian device.
            /// </summary>
            internal int IpAddressInt
            {
                get { return string.IsNullOrEmpty(Ip) ? 0 : BitConverter.ToInt32(IPAddress.Parse(Ip).GetAddressBytes(), 0); }
            }
        }

        public class MobileState
        {
            public bool Available { get; set; }
            public bool Connected { get; set; }
            public bool Connecting { get; set; }
            public string SubtypeName { get; set; }
            public NetworkType NetworkType { get; set; }
            public string SimOperatorName { get; set; }
            public string NetworkOperatorName { get; set; }
            /// <summary>The APN name, NetworkInfo.ExtraInfo.</summary>
            public string ExtraInfo { get; set; }
        }

        public class TelephonyState
        {
            public string DeviceId { get; set; }
            public string SimSerial { get; set; }
            /// <summary>READ_PHONE_STATE not granted: the device id and SIM serial reads throw, as on Android.</summary>
            public bool PhoneStateDenied { get; set; }
        }

        public class DisplayState
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public float Density { get; set; }
        }

        public class BuildState
        {
            public string Release { get; set; }
        }

        public class SecureState
        {
            public string AndroidId { get; set; }
        }
    }
}
