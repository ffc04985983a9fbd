/*
 * Builds a fixed-size About dialog entirely in code. It shows the running assembly's version
 * number and the application's company name on two lines, with a single OK button that closes the
 * dialog.
 */
using System.Reflection;
using System.Windows.Forms;
using Weighing_System.Properties;

namespace Weighing_System
{
    /// <summary>
    /// The About box.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            Text = Resources.MenuAbout;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 120);
            Button btnOK = new Button { Name = "btnOK", Text = Resources.OK, DialogResult = DialogResult.OK, Location = new System.Drawing.Point(232, 85) };
            Controls.Add(new Label
            {
                Name = "lblVersion",
                Location = new System.Drawing.Point(12, 12),
                AutoSize = true,
                Text = Resources.SoftwareVersion + ": " + Assembly.GetExecutingAssembly().GetName().Version + "\r\n" + Application.CompanyName
            });
            Controls.Add(btnOK);
            // One button serves as both accept and cancel button, so Enter and Esc each close the
            // dialog with DialogResult.OK.
            AcceptButton = CancelButton = btnOK;
        }
    }
}
