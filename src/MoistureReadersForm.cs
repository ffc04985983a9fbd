using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The moisture readers window: one row per reader with its reading, read every second.
    /// </summary>
    public partial class MoistureReadersForm : DeviceReadingsForm<MoistureReader>
    {
        public MoistureReadersForm()
            : base("MoistureReaders", "Moisture Readers", "lvReaders", "Reader", "Moisture")
        {
        }

        protected override string Reading(MoistureReader reader)
        {
            return reader.Moisture + " %";
        }
    }
}
