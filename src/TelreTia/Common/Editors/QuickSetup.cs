/*
 * A fixed-size modal dialog that asks for the first user's name and password. The name box starts
 * filled from the Users table. Pressing OK or Enter copies the trimmed name and the untouched
 * password into UserName and Password, then closes the dialog with DialogResult.OK. Cancel closes
 * it without setting either property, so the caller should read them only after an OK result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Shown while the database holds its one first user: asks for that user's name (filled in)
    /// and password, which the login then checks.
    /// </summary>
    public class QuickSetup : Form
    {
        private readonly TextBox txtUserName;
        private readonly TextBox txtPassword;

        public QuickSetup()
        {
            Text = "Quick setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 150);

            Label lblInfo = new Label { Text = "Give the name and the password of the first user.", Location = new Point(12, 12), Size = new Size(316, 20) };
            Label lblUserName = new Label { Text = "User name", Location = new Point(12, 45), Size = new Size(110, 20) };
            Label lblPassword = new Label { Text = "Password", Location = new Point(12, 75), Size = new Size(110, 20) };
            // The name box is pre-filled with the alphabetically smallest Name in Users, read when
            // the form is constructed.
            txtUserName = new TextBox { Name = "txtUserName", Location = new Point(128, 42), Size = new Size(200, 20), Text = Engine.ExtecuteSQLReturnResult("SELECT MIN(Name) FROM Users") };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(128, 72), Size = new Size(200, 20), PasswordChar = '*' };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(172, 112), Size = new Size(75, 25) };
            // Cancel closes the dialog through its DialogResult alone, so btnOK_Click does not run
            // and UserName and Password keep their previous values.
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(253, 112), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);

            Controls.AddRange(new Control[] { lblInfo, lblUserName, lblPassword, txtUserName, txtPassword, btnOK, btnCancel });
            // Enter triggers btnOK_Click through AcceptButton, and Escape triggers Cancel through
            // CancelButton.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the name is trimmed. Spaces typed in the password are kept as part of it.
            UserName = txtUserName.Text.Trim();
            Password = txtPassword.Text;
            // Setting DialogResult closes the modal form and becomes the return value of
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
