using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The moisture readers window.
    /// </summary>
    public partial class MoistureReadersForm : Content
    {
        public MoistureReadersForm()
        {
            Name = "MoistureReaders";
            Text = TabText = "Moisture Readers";
        }
    }
}
