// Stand-in for TelreTia.Devices.Camera (the camera driver library): a camera's target (scale).

using System;

namespace TelreTia.Devices.Camera
{
    /// <summary>
    /// A scale (or other target) that a camera photographs.
    /// </summary>
    public class CameraTarget
    {
        public Guid Guid { get; set; }
    }
}
