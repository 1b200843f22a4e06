/*
 * Checks through the shared device fixture that the booted app opens on ActivityMain and shows
 * exactly three tabs, titled Status, Settings and About.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace NetCheck.Tests
{
    [Collection("Device")]
    public class HostTests
    {
        private readonly DeviceFixture _Device;

        public HostTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
        }

        [Fact]
        public void BootShowsActivityMainWithItsThreeTabs()
        {
            var l_Dump = _Device.Run("dump");

            Assert.StartsWith("activity: NetCheck.Andro.ActivityMain", l_Dump);
            // Titles are taken in dump order, so the Assert.Equal below also checks tab order and
            // that no fourth tab exists.
            var l_Titles = Regex.Matches(l_Dump, "id=android:Title text=\"([^\"]*)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "Status", "Settings", "About" }, l_Titles);
        }
    }
}
