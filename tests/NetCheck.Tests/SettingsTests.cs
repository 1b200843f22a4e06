/*
 * Tests AppSettingsBase persistence and the values kept through it. One test writes typed values
 * and then reads AppSettings.bin with FinalFile on its own, checking that each value comes back as
 * its own type and that the file lies under local application data. Another test sends the app
 * home twice and checks how activations and active time are counted and saved. A third test hides
 * a message through a FragmentActivityBase subclass and checks the fixed settings key this writes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Framework;
using Framework.Base;
using Framework.Extension;
using ValreLin.Internal;
using Xunit;

namespace NetCheck.Tests
{
    [Collection("Device")]
    public class SettingsTests
    {
        private readonly DeviceFixture _Device;

        public SettingsTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
        }

        [Fact]
        public void ValuesKeepTheirTypesInTheSettingsFile()
        {
            // DateTime equality compares ticks, so the checks below need the stored value to keep
            // every tick of Now.
            var l_Now = DateTime.Now;
            AppSettingsBase.Set("Test_Int", 7);
            AppSettingsBase.Set("Test_Bool", true);
            AppSettingsBase.Set("Test_String", "text");
            AppSettingsBase.Set("Test_Span", TimeSpan.FromMinutes(3));
            AppSettingsBase.Set("Test_Date", l_Now);
            // An explicit null must be stored as an entry; the indexer read below would throw on a
            // missing key.
            AppSettingsBase.Set("Test_NoDate", (DateTime?)null);

            // What a new process finds: the file, read apart from AppSettingsBase.
            Dictionary<string, object> l_Stored;
            using (var l_File = new FinalFile())
            {
                l_File.Open("AppSettings.bin", FinalFileMode.Read, FinalFileLocation.AppStorage);
                // For FinalFileLocation.AppStorage, the full path must resolve under
                // LocalApplicationData.
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), l_File.FullPath);
                l_Stored = l_File.ReadAll().DeserializeBinary<Dictionary<string, object>>();
            }

            Assert.Equal(7, Assert.IsType<int>(l_Stored["Test_Int"]));
            Assert.True(Assert.IsType<bool>(l_Stored["Test_Bool"]));
            Assert.Equal("text", Assert.IsType<string>(l_Stored["Test_String"]));
            Assert.Equal(TimeSpan.FromMinutes(3), Assert.IsType<TimeSpan>(l_Stored["Test_Span"]));
            Assert.Equal(l_Now, Assert.IsType<DateTime>(l_Stored["Test_Date"]));
            Assert.Null(l_Stored["Test_NoDate"]);
            // Read back through a nullable type, the stored DateTime is returned and the stored
            // null gives null.
            Assert.Equal(l_Now, AppSettingsBase.GetOrDefault<DateTime?>("Test_Date"));
            Assert.Null(AppSettingsBase.GetOrDefault<DateTime?>("Test_NoDate"));
        }

        [Fact]
        public void ReturnsFromHomeAreCountedAndSaved()
        {
            // Baselines come first because tests in the Device collection share one app, so
            // earlier tests may already have moved these counters.
            var l_Launches = AppSettingsBase.GetOrDefault("AS365_LaunchCount", 0);
            var l_Activations = AppUsageTracker.ActivateCount;
            var l_Time = AppSettingsBase.GetOrDefault("AS365_TotalActiveTime", TimeSpan.Zero);

            _Device.Run("home");
            // The pause between the two returns gives at least 50 ms of active time for the last
            // assertion.
            Thread.Sleep(50);
            _Device.Run("home");

            // The second OnStop saves the count that the first return raised; a return is no launch.
            Assert.Equal(l_Activations + 1, AppSettingsBase.GetOrDefault("AS365_ActivateCount", 0));
            Assert.Equal(l_Activations + 2, AppUsageTracker.ActivateCount);
            Assert.Equal(l_Launches, AppSettingsBase.GetOrDefault("AS365_LaunchCount", 0));
            Assert.True(AppSettingsBase.GetOrDefault("AS365_TotalActiveTime", TimeSpan.Zero) >= l_Time + TimeSpan.FromMilliseconds(50));
        }

        [Fact]
        public void HiddenMessageKeepsAKeyThatIsTheSameInEveryProcess()
        {
            // FNV-1a of the text: the key another start computes too (string.GetHashCode would not).
            const string l_Key = "NotAgain_-24374406";
            // Setting the key to false first means the true read afterwards can only come from
            // Hide.
            AppSettingsBase.Set(l_Key, false);

            Popups.Hide("Net Check help text");

            Assert.True(AppSettingsBase.GetOrDefault(l_Key, false));
            Assert.True(FragmentActivityBase.IsMessageHiddenByUser("Net Check help text"));
        }

        /// <summary>
        /// Exists to call SetMessageHiddenByUser from a derived type; StatusTabTests also uses it
        /// to hide the rating reminder.
        /// </summary>
        internal class Popups : FragmentActivityBase
        {
            public static void Hide(string a_Message) { SetMessageHiddenByUser(a_Message); }
        }
    }
}
