using System;
using System.IO;
using Host;
using Xunit;

namespace NetCheck.Tests
{
    /// <summary>
    /// Boots the app once on the device stand-in through the Host's own start path, with the app's
    /// run state in a fresh folder; the tests of the "Device" collection share the booted app.
    /// </summary>
    public class DeviceFixture : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "netcheck-tests-" + Guid.NewGuid().ToString("N"));

        public DeviceFixture()
        {
            Directory.CreateDirectory(_Folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _Folder);
            DeviceHost.Boot(DeviceHost.DefaultDevicePath);
        }

        /// <summary>
        /// Runs one host command (dump, tap, tab ...) and returns what it prints.
        /// </summary>
        public string Run(string a_Command)
        {
            return DeviceHost.Execute(a_Command);
        }

        public void Dispose()
        {
            DeviceHost.Execute("quit");
            try { Directory.Delete(_Folder, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("Device")]
    public class DeviceCollection : ICollectionFixture<DeviceFixture>
    {
    }
}
