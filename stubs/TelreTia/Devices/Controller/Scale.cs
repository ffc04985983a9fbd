// Stand-in for the scale driver of TelreTia.Devices: no scale is attached. Its reading is the
// number written in its reading file (a text file, 0 while there is none), which the person trying
// the program sets.

using System;
using System.Globalization;
using System.IO;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class Scale : Device
    {
        /// <summary>The file that holds the scale's reading.</summary>
        public string ReadingFile { get; set; }

        /// <summary>The weight on the scale now.</summary>
        public decimal Weight
        {
            get { return File.Exists(ReadingFile) ? decimal.Parse(File.ReadAllText(ReadingFile).Trim(), CultureInfo.InvariantCulture) : 0; }
        }
    }
}
