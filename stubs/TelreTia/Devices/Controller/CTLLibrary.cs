// Stand-in for TelreTia.Devices.Controller (the device controller library): no device is attached.

using System.Collections.Generic;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    /// <summary>
    /// The device controller. The stand-in has no devices.
    /// </summary>
    public static class CTLLibrary
    {
        public static List<Device> Devices { get; } = new List<Device>();
    }
}
