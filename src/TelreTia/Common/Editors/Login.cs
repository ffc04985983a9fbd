using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Asks for a user name and password and logs the user in; closes with OK when they are right.
    /// </summary>
    public class Login : Form
    {
        private readonly string m_Profile;
        private readonly TextBox txtUserName;
        private readonly TextBox txtPassword;
        private bool m_LogonGiven;

        public Login(string profile)
        {
            m_Profile = profile;

            Text = "Login";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 120);

            Label lblUserName = new Label { Text = "User name", Location = new Point(12, 15), Size = new Size(80, 20) };
            Label lblPassword = new Label { Text = "Password", Location = new Point(12, 45), Size = new Size(80, 20) };
            txtUserName = new TextBox { Name = "txtUserName", Location = new Point(100, 12), Size = new Size(188, 20) };
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(100, 42), Size = new Size(188, 20), PasswordChar = '*' };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(132, 82), Size = new Size(75, 25) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(213, 82), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);

            Controls.AddRange(new Control[] { lblUserName, lblPassword, txtUserName, txtPassword, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The user who logged in.
        /// </summary>
        public User User { get; private set; }

        /// <summary>
        /// Fills in the name and password; the form then logs in as soon as it loads.
        /// </summary>
        public void SetLogon(string userName, string password)
        {
            txtUserName.Text = userName;
            txtPassword.Text = password;
            m_LogonGiven = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (m_LogonGiven)
                CheckLogon();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            CheckLogon();
        }

        /// <summary>
        /// Checks the name and password against the Users table (rows not deleted); on success sets
        /// User, logs the login in the event log and closes with OK, else says so and stays open.
        /// </summary>
        private void CheckLogon()
        {
            int id = FindUserID(txtUserName.Text, txtPassword.Text);
            if (id == 0)
            {
                MessageBox.Show(this, "The user name or the password is wrong.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }

            User user = new User();
            user.Read(id);
            User = user;
            AppManagement.ManagerLibrary.LogEventIntoDatabase(System.Diagnostics.EventLogEntryType.Information, "Login", user.Name + " logged in.", string.Empty, null, user, AppManagement.ManagerLibrary.ComputerNameInRealEnvironment);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The ID of the user with that name and password (the password compared exactly), or 0.
        /// </summary>
        private static int FindUserID(string userName, string password)
        {
            foreach (DataRow row in EDLibrary.ReadTable("SELECT ID, Password FROM Users WHERE Name = @Name AND (RecordDeleted = 0 OR RecordDeleted IS NULL)", "@Name", userName).Rows)
                if (Convert.ToString(row["Password"]) == password)
                    return Convert.ToInt32(row["ID"]);
            return 0;
        }
    }
}
