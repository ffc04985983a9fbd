// Stand-in for TelreTia.Devices.Common (the device drivers library): the base of every device.

namespace TelreTia.Devices.Common
{
    /// <summary>
    /// A device attached to the device controller.
    /// </summary>
    public abstract class Device
    {
        public string Name { get; set; }
    }
}
