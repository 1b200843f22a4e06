/*
 * Checks on the shared booted app that tab 2 shows the app name with AppInfo.AppVersion and both
 * Android description texts, and that the feedback button leaves an rfc822 SEND intent with the
 * feedback address on the device.
 */
using App.Resource;
using Framework;
using Xunit;

namespace NetCheck.Tests
{
    [Collection("Device")]
    public class AboutPageTests
    {
        private readonly DeviceFixture _Device;

        public AboutPageTests(DeviceFixture a_Device)
        {
            _Device = a_Device;
        }

        [Fact]
        public void AboutTabShowsTheAppAndFeedbackHandsTheDeviceAnEmail()
        {
            _Device.Run("tab 2");
            var l_Dump = _Device.Run("dump");

            Assert.Contains("id=AppNameAndVersionText text=\"Net Check " + AppInfo.AppVersion + "\"", l_Dump);
            Assert.Contains(AppText.AppDescription1Android, l_Dump);
            Assert.Contains(AppText.AppDescription2Android, l_Dump);

            _Device.Run("tap ButtonFeedback");
            // A fresh dump is needed because the intent shows only after the tap.
            l_Dump = _Device.Run("dump");

            Assert.Contains("last intent: action=android.intent.action.SEND data= type=message/rfc822 extras={android.intent.extra.EMAIL=[feedback@appmaker.example]", l_Dump);
        }
    }
}
