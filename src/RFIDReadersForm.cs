using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The RFID readers window.
    /// </summary>
    public partial class RFIDReadersForm : Content
    {
        public RFIDReadersForm()
        {
            HideOnClose = true;
            Name = "RFIDReaders";
            Text = TabText = "RFID Readers";
        }
    }
}
