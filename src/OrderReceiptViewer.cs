/*
 * Shows receipt text in a text box made by OrderTicketViewer.NewText; TextToDisplay reads and sets
 * that box's text directly.
 */
using System.Windows.Forms;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Shows the preview text of a printed receipt.
    /// </summary>
    public partial class OrderReceiptViewer : Content
    {
        private readonly TextBox m_Text = OrderTicketViewer.NewText();

        public OrderReceiptViewer()
        {
            Controls.Add(m_Text);
        }

        public string TextToDisplay
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }
    }
}
