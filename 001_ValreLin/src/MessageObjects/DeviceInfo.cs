/*
 * Device hardware details sent inside CallRequest.DeviceInfo, with plain properties that need no
 * call order.
 */
using ValreLin.MessageObjects;

namespace ValreLin.MessageObjects
{
    internal class DeviceInfo
    {
        /// <summary>
        /// Sets ProcessorArchitecture to Unknown explicitly, so an unset value reads as Unknown and
        /// not as whatever member the enum's zero value is.
        /// </summary>
        public DeviceInfo()
        {
            ProcessorArchitecture = ProcessorArchitecture.Unknown;
        }

        public string DeviceName { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceFirmwareVersion { get; set; }
        public string DeviceHardwareVersion { get; set; }
        public double DeviceTotalMemoryMb { get; set; }
        public bool IsKeyboardPresent { get; set; }
        public long ProcessorCount { get; set; }
        public bool IsLowMemoryDevice { get; set; }
        public ProcessorArchitecture ProcessorArchitecture { get; set; }
    }
}
