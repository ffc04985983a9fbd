using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Shows the preview text of a printed receipt.
    /// </summary>
    public partial class OrderReceiptViewer : Content
    {
        public OrderReceiptViewer()
        {
        }

        public string TextToDisplay { get; set; }
    }
}
