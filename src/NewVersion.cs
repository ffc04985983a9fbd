/*
 * Asks whether to update to a newer version. Yes and No set the dialog's result, Enter picks Yes
 * and Escape picks No, and the caller reads the answer from ShowDialog.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Tells that a newer version is available; Yes starts the update.
    /// </summary>
    public partial class NewVersion : Form
    {
        /// <summary>
        /// The version given to the constructor, kept for the caller to use once the user has
        /// answered.
        /// </summary>
        public string LatestVersion { get; private set; }

        public NewVersion(string latestVersion)
        {
            LatestVersion = latestVersion;
            Text = "New Version";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 100);
            Button btnYes = new Button { Name = "btnYes", Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(192, 65), Size = new Size(75, 25) };
            Button btnNo = new Button { Name = "btnNo", Text = "No", DialogResult = DialogResult.No, Location = new Point(273, 65), Size = new Size(75, 25) };
            Controls.AddRange(new Control[] { new Label { Name = "lblVersion", Text = "Version " + latestVersion + " is available. Do you want to update now?", Location = new Point(12, 15), Size = new Size(336, 40) }, btnYes, btnNo });
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }
    }
}
