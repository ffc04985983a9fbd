/*
 * Shows the backup agreement text on load; agreeing closes this form, opens the backup form and
 * records the BackupAgreement setting as "1", while disagreeing only closes the form.
 */
using System;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace Weighing_System
{
    /// <summary>
    /// EULA
    /// </summary>
    public partial class BackupAgreementForm : Form
    {
        /// <summary>
        /// EULA
        /// </summary>
        public BackupAgreementForm()
        {
            InitializeComponent();
        }

        private void BackupAgreementForm_Load(object sender, EventArgs e)
        {
            richTextBox1.AppendText(Properties.Resources.EULA_Backup);
        }

        private void BackupContinueButton_Click(object sender, EventArgs e)
        {
            Close();
            new BackupForm().Show();

            // Fetches the BackupAgreement setting, passing "0" as its default, then sets it to "1"
            // and writes it back.
            AppSetting appEULA = DBAccess.GetAppSetting("BackupAgreement", "0", null, null, EDLibrary.CurrentUser);
            appEULA.Value = "1";
            appEULA.Write();
        }

        private void BackupDisagreeButton_Click(object sender, EventArgs e)
        {
            // Leaves the setting unchanged and does not open the backup form.
            Close();
        }
    }
}
