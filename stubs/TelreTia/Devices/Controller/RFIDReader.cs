// Stand-in for the RFID reader driver of TelreTia.Devices: no reader is attached. A tag is read
// when its text (the vehicle's registration number) is written into the reader's reading file,
// which the reader removes once read.

using System.IO;
using TelreTia.Devices.Common;

namespace TelreTia.Devices.Controller
{
    public class RFIDReader : Device
    {
        /// <summary>The file that a tag read is written into.</summary>
        public string ReadingFile { get; set; }

        /// <summary>The last tag read.</summary>
        public string LastTag { get; private set; }

        /// <summary>The tag read since the last call, or null.</summary>
        public string ReadTag()
        {
            if (!File.Exists(ReadingFile))
                return null;
            string tag = File.ReadAllText(ReadingFile).Trim();
            File.Delete(ReadingFile);
            return LastTag = tag;
        }
    }
}
