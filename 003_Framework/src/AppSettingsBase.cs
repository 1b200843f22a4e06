using System.Collections.Generic;
using Framework.Extension;

namespace Framework
{
    /// <summary>
    /// The app's settings: one dictionary of named values in one file in app storage, written
    /// with SerializeBinary, so every value comes back with its own type (int, bool, string,
    /// TimeSpan, DateTime, DateTime?) on the next start. Each call reads the file and each change
    /// writes it back, so nothing set is lost when the process ends.
    /// </summary>
    public class AppSettingsBase
    {
        private const string c_FileName = "AppSettings.bin";
        private const string c_EnableAnalyticsKey = "EnableAnalytics";

        private static readonly object s_Lock = new object();

        /// <summary>
        /// Analytics are on unless the setting has been stored as false.
        /// </summary>
        public static bool EnableAnalytics
        {
            get { return GetOrDefault(c_EnableAnalyticsKey, true); }
        }

        /// <summary>
        /// Returns the stored value, or stores a_Default and returns it when the key is not there.
        /// </summary>
        public static T GetOrSetDefault<T>(string a_Key, T a_Default)
        {
            lock (s_Lock)
            {
                var l_Settings = Load();
                object l_Value;
                if (l_Settings.TryGetValue(a_Key, out l_Value))
                {
                    return (T)l_Value;
                }

                l_Settings[a_Key] = a_Default;
                Save(l_Settings);
                return a_Default;
            }
        }

        /// <summary>
        /// Returns the stored value, or a_Default (without storing it) when the key is not there.
        /// </summary>
        public static T GetOrDefault<T>(string a_Key, T a_Default = default(T))
        {
            lock (s_Lock)
            {
                object l_Value;
                return Load().TryGetValue(a_Key, out l_Value) ? (T)l_Value : a_Default;
            }
        }

        public static void Set(string a_Key, object a_Value)
        {
            lock (s_Lock)
            {
                var l_Settings = Load();
                l_Settings[a_Key] = a_Value;
                Save(l_Settings);
            }
        }

        private static Dictionary<string, object> Load()
        {
            using (var l_File = new FinalFile())
            {
                try
                {
                    l_File.Open(c_FileName, FinalFileMode.Read, FinalFileLocation.AppStorage);
                }
                catch (System.Exception)
                {
                    // Read mode throws when the file is not there yet: a first start.
                    return new Dictionary<string, object>();
                }

                return l_File.ReadAll().DeserializeBinary<Dictionary<string, object>>();
            }
        }

        private static void Save(Dictionary<string, object> a_Settings)
        {
            using (var l_File = new FinalFile())
            {
                l_File.Open(c_FileName, FinalFileMode.OverwriteIfExist, FinalFileLocation.AppStorage);
                l_File.Write(a_Settings.SerializeBinary());
            }
        }
    }
}
