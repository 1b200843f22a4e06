using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Framework;
using Framework.Base;
using Framework.Extension;
using ValreLin.Client;
using ValreLin.Internal;
using Xunit;

namespace NetCheck.Tests
{
    [Collection("Device")]
    public class SettingsTests
    {
        [Fact]
        public void ValuesKeepTheirTypesInTheSettingsFile()
        {
            var l_Now = DateTime.Now;
            AppSettingsBase.Set("Test_Int", 7);
            AppSettingsBase.Set("Test_Bool", true);
            AppSettingsBase.Set("Test_String", "text");
            AppSettingsBase.Set("Test_Span", TimeSpan.FromMinutes(3));
            AppSettingsBase.Set("Test_Date", l_Now);
            AppSettingsBase.Set("Test_NoDate", (DateTime?)null);

            // What a new process finds: the file, read apart from AppSettingsBase.
            Dictionary<string, object> l_Stored;
            using (var l_File = new FinalFile())
            {
                l_File.Open("AppSettings.bin", FinalFileMode.Read, FinalFileLocation.AppStorage);
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), l_File.FullPath);
                l_Stored = l_File.ReadAll().DeserializeBinary<Dictionary<string, object>>();
            }

            Assert.Equal(7, Assert.IsType<int>(l_Stored["Test_Int"]));
            Assert.True(Assert.IsType<bool>(l_Stored["Test_Bool"]));
            Assert.Equal("text", Assert.IsType<string>(l_Stored["Test_String"]));
            Assert.Equal(TimeSpan.FromMinutes(3), Assert.IsType<TimeSpan>(l_Stored["Test_Span"]));
            Assert.Equal(l_Now, Assert.IsType<DateTime>(l_Stored["Test_Date"]));
            Assert.Null(l_Stored["Test_NoDate"]);
            Assert.Equal(l_Now, AppSettingsBase.GetOrDefault<DateTime?>("Test_Date"));
            Assert.Null(AppSettingsBase.GetOrDefault<DateTime?>("Test_NoDate"));
        }

        [Fact]
        public void AppStorageMakesAMissingDataFolder()
        {
            var l_Old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var l_Folder = Path.Combine(Path.GetTempPath(), "h6-" + Guid.NewGuid().ToString("N"), "share");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", l_Folder);
            try
            {
                using (var l_File = new FinalFile())
                {
                    l_File.Open("probe.bin", FinalFileMode.OverwriteIfExist, FinalFileLocation.AppStorage);
                    Assert.Equal(Path.Combine(l_Folder, "probe.bin"), l_File.FullPath);
                }
                Assert.True(File.Exists(Path.Combine(l_Folder, "probe.bin")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", l_Old);
                Directory.Delete(Path.GetDirectoryName(l_Folder), true);
            }
        }

        [Fact]
        public void UsageCountsGrowAcrossCreatedAndClosing()
        {
            var l_Client = new ValreLinClient();
            var l_Launches = AppUsageTracker.LaunchCount;
            var l_Activations = AppUsageTracker.ActivateCount;
            var l_Time = AppUsageTracker.TotalActiveTime;

            l_Client.Created();
            l_Client.Activated();
            Thread.Sleep(50);
            l_Client.Deactivated();
            l_Client.Closing();

            Assert.Equal(l_Launches + 1, l_Client.LaunchCount);
            Assert.Equal(l_Launches + 1, AppSettingsBase.GetOrDefault("AS365_LaunchCount", 0));
            Assert.Equal(l_Activations + 1, AppSettingsBase.GetOrDefault("AS365_ActivateCount", 0));
            Assert.True(AppSettingsBase.GetOrDefault("AS365_TotalActiveTime", TimeSpan.Zero) >= l_Time + TimeSpan.FromMilliseconds(50));
        }

        [Fact]
        public void HiddenMessageKeepsAKeyThatIsTheSameInEveryProcess()
        {
            // FNV-1a of the text: the key another start computes too (string.GetHashCode would not).
            const string l_Key = "NotAgain_-24374406";
            AppSettingsBase.Set(l_Key, false);

            Popups.Hide("Net Check help text");

            Assert.True(AppSettingsBase.GetOrDefault(l_Key, false));
            Assert.True(FragmentActivityBase.IsMessageHiddenByUser("Net Check help text"));
        }

        private class Popups : FragmentActivityBase
        {
            public static void Hide(string a_Message) { SetMessageHiddenByUser(a_Message); }
        }
    }
}
