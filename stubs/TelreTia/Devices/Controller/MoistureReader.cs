// Stand-in for the moisture reader driver of TelreTia.Devices: no reader is attached. Its reading
// is the number written in its reading file (a text file, 0 while there is none).

using System.Globalization;
using System.IO;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class MoistureReader : Device
    {
        /// <summary>The file that holds the reader's reading.</summary>
        public string ReadingFile { get; set; }

        /// <summary>The moisture (%) read now.</summary>
        public decimal Moisture
        {
            get { return File.Exists(ReadingFile) ? decimal.Parse(File.ReadAllText(ReadingFile).Trim(), CultureInfo.InvariantCulture) : 0; }
        }
    }
}
