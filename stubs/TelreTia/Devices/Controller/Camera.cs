// Stand-in for the IP camera driver of TelreTia.Devices: no camera is attached. It is started
// once set up; a picture it takes is a small blank placeholder image written into its picture
// folder, renamed and moved into its media folder when the ticket is saved.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using TelreTia.Devices.Camera;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class Camera : Device
    {
        private readonly List<string> m_Renamed = new List<string>();

        public bool IsStarted
        {
            get { return true; }
        }

        public bool Connected
        {
            get { return true; }
        }

        public CameraTarget Target1 { get; set; }

        public CameraTarget Target2 { get; set; }

        public CameraTarget Target3 { get; set; }

        public CameraTarget Target4 { get; set; }

        /// <summary>The folder of the pictures taken, until their ticket is saved.</summary>
        public string PicturePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pictures");

        /// <summary>The folder the pictures of saved tickets are moved into.</summary>
        public string MediaPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Media");

        /// <summary>
        /// Takes a picture for the target (1-4) and returns its file name.
        /// </summary>
        public string AquirePhotoAndSave(int target)
        {
            Directory.CreateDirectory(PicturePath);
            string name = Name + "_" + target + "_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
            using (Bitmap picture = new Bitmap(64, 48))
                picture.Save(Path.Combine(PicturePath, name), ImageFormat.Jpeg);
            return name;
        }

        /// <summary>
        /// Gives each of the pictures named (comma-separated) that are in the picture folder the
        /// ticket's running number in front: "runningNo_name".
        /// </summary>
        public void RenamePictures(string pictureNames, string runningNo)
        {
            foreach (string name in pictureNames.Split(','))
                if (name.Length > 0 && File.Exists(Path.Combine(PicturePath, name)))
                {
                    File.Move(Path.Combine(PicturePath, name), Path.Combine(PicturePath, runningNo + "_" + name));
                    m_Renamed.Add(runningNo + "_" + name);
                }
        }

        /// <summary>Moves the pictures renamed into the media folder.</summary>
        public void MovePictures()
        {
            Directory.CreateDirectory(MediaPath);
            foreach (string name in m_Renamed)
                File.Move(Path.Combine(PicturePath, name), Path.Combine(MediaPath, name));
            m_Renamed.Clear();
        }
    }
}
