using System;
using System.Drawing;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// First-run setup of a new database: asks for the first user's name and password (typed twice),
    /// writes them into the database's one user and closes with OK.
    /// </summary>
    public class QuickSetup : Form
    {
        private readonly TextBox txtUserName;
        private readonly TextBox txtPassword;
        private readonly TextBox txtConfirmPassword;

        public QuickSetup()
        {
            Text = "Quick setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(340, 180);

            Label lblInfo = new Label { Text = "Give the name and the password of the first user.", Location = new Point(12, 12), Size = new Size(316, 20) };
            Label lblUserName = new Label { Text = "User name", Location = new Point(12, 45), Size = new Size(110, 20) };
            Label lblPassword = new Label { Text = "Password", Location = new Point(12, 75), Size = new Size(110, 20) };
            Label lblConfirmPassword = new Label { Text = "Confirm password", Location = new Point(12, 105), Size = new Size(110, 20) };
            txtUserName = new TextBox { Name = "txtUserName", Location = new Point(128, 42), Size = new Size(200, 20) };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(128, 72), Size = new Size(200, 20), PasswordChar = '*' };
            txtConfirmPassword = new TextBox { Name = "txtConfirmPassword", Location = new Point(128, 102), Size = new Size(200, 20), PasswordChar = '*' };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(172, 142), Size = new Size(75, 25) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(253, 142), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);

            Controls.AddRange(new Control[] { lblInfo, lblUserName, lblPassword, lblConfirmPassword, txtUserName, txtPassword, txtConfirmPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string message = null;
            if (txtUserName.Text.Trim().Length == 0)
                message = "Give a user name.";
            else if (txtPassword.Text.Length == 0)
                message = "Give a password.";
            else if (txtPassword.Text != txtConfirmPassword.Text)
                message = "The password and its confirmation differ.";

            if (message != null)
            {
                MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            User user = new User();
            user.Read(Convert.ToInt32(Engine.ExtecuteSQLReturnResult("SELECT MIN(ID) FROM Users")));
            user.Name = txtUserName.Text.Trim();
            user.Password = txtPassword.Text;
            user.Write();

            UserName = user.Name;
            Password = user.Password;
            DialogResult = DialogResult.OK;
        }
    }
}
