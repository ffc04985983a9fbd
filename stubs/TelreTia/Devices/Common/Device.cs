// Stand-in for TelreTia.Devices.Common (the device drivers library): the base of every device.

using System;
using System.ComponentModel;

namespace TelreTia.Devices.Common
{
    /// <summary>
    /// A device attached to the device controller.
    /// </summary>
    public abstract class Device
    {
        public string Name { get; set; }

        /// <summary>The device's identity, by which a camera names the scale it photographs.</summary>
        [Browsable(false)]
        public Guid Guid { get; set; } = Guid.NewGuid();

        public override string ToString()
        {
            return Name;
        }
    }
}
