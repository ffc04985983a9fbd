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
            HideOnClose = true;
            Name = "MoistureReaders";
            Text = TabText = "Moisture Readers";
        }
    }
}
