// Stand-in for the IP camera driver of TelreTia.Devices. Taking and moving pictures needs the
// real device: those members throw NotImplementedException.

using System;
using TelreTia.Devices.Camera;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class Camera : Device
    {
        public bool IsStarted { get; set; }

        public bool Connected { get; set; }

        public CameraTarget Target1 { get; set; }

        public CameraTarget Target2 { get; set; }

        public CameraTarget Target3 { get; set; }

        public CameraTarget Target4 { get; set; }

        /// <summary>
        /// Takes a picture for the target (1-4) and returns its file name.
        /// </summary>
        public string AquirePhotoAndSave(int target)
        {
            throw new NotImplementedException();
        }

        public void RenamePictures(string pictureNames, string runningNo)
        {
            throw new NotImplementedException();
        }

        public void MovePictures()
        {
            throw new NotImplementedException();
        }
    }
}
