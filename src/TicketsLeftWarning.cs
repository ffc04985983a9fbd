/*
 * Shows the warning text centred in a label that fills a 150-pixel-high form, with an OK button
 * below that closes it with DialogResult.OK or on Enter.
 */
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Warns how many tickets or days are left on the licence.
    /// </summary>
    public partial class TicketsLeftWarning : Form
    {
        public string Message { get; private set; }

        public TicketsLeftWarning(string message)
        {
            Message = message;
            Text = "Warning";
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The label goes in before the bottom-docked button, so the button is docked first and
            // the label fills what is left.
            Controls.Add(new Label { Name = "lblMessage", Text = message, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            Controls.Add(ok);
            AcceptButton = ok;
            Height = 150;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
