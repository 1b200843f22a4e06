/*
 * Switches the app to German through the Settings tab's language picker, then checks that the tab
 * titles and the Status tab's rescan text have changed. After each test, Dispose puts the language
 * back to EN on the UI thread, so later tests in the Device collection read English text again.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using App.Resource;
using Framework;
using Xunit;

namespace NetCheck.Tests
{
    [Collection("Device")]
    public class LanguageSettingsTests : IDisposable
    {
        private readonly DeviceFixture _Device;

        public LanguageSettingsTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
        }

        public void Dispose()
        {
            // Blocks until the UI thread has applied EN, so the next test cannot start while the
            // old language is still shown.
            Lib.InvokeOnUiThreadWithBlock(() => CommonText.Instance.SetLanguage("EN"));
        }

        [Fact]
        public void PickingGermanRelabelsTheTabsAndTheRescanText()
        {
            _Device.Run("tab 1");
            _Device.Run("tap SelectLanguageButton");
            // The assertions below expect entry 1 of the picker to be German.
            _Device.Run("pick 1");
            // Back on the Status tab, TextRescan is part of the dump.
            _Device.Run("tab 0");
            var l_Dump = _Device.Run("dump");

            var l_Titles = Regex.Matches(l_Dump, "id=android:Title text=\"([^\"]*)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "Status", "Einstellungen", "Über" }, l_Titles);
            Assert.Contains("id=TextRescan text=\"Erneut prüfen\"", l_Dump);
        }
    }
}
