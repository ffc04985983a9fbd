// Stand-in for TelreTia.Devices.Controller (the device controller library): no device is attached;
// it holds one scale stand-in, "Scale 1", whose reading is the file scale1.txt beside the program.

using System;
using System.Collections.Generic;
using System.IO;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    /// <summary>
    /// The device controller.
    /// </summary>
    public static class CTLLibrary
    {
        public static List<Device> Devices { get; } = new List<Device>
        {
            new Scale { Name = "Scale 1", ReadingFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scale1.txt") }
        };
    }
}
