using Framework.Base;
using Xunit;
using Xunit.Abstractions;
namespace NetCheck.Tests
{
    [Collection("Device")]
    public class H3ProbeTests
    {
        private readonly DeviceFixture _Device; private readonly ITestOutputHelper _Out;
        public H3ProbeTests(DeviceFixture d, ITestOutputHelper o) { _Device = d; _Out = o; }
        [Fact]
        public void Probe()
        {
            var a = (FragmentActivityBase)Android.Stubs.Screen.Current;
            a.ShowPopup(new PopupMessageParams { MessageType = MessageType.ConfirmCancel, MessageText = "First" });
            var d = _Device.Run("dump");
            _Out.WriteLine(d);
            _Out.WriteLine(_Device.Run("tap button_message_ok"));
            FragmentActivityBase.OpenMarketplace("x.y");
            _Out.WriteLine(_Device.Run("dump"));
            Assert.True(false);
        }
    }
}
