/*
 * Lets the user pick a .bak path and runs a BACKUP DATABASE of the database that the shared
 * connection opens, writing it to that path. The path text box is the only state the two handlers
 * share: browsing fills it from a save dialog, and Backup reads it. A SQL error leaves the form
 * open so the path can be changed and the backup retried.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Backs up the database to a file that the user chooses.
    /// </summary>
    public partial class BackupForm : Form
    {
        private TextBox txtFile = new TextBox { Name = "txtFile", Location = new System.Drawing.Point(12, 12), Width = 330 };

        public BackupForm()
        {
            Text = "Backup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(390, 75);
            Button btnBrowse = new Button { Text = "...", Location = new System.Drawing.Point(348, 11), Width = 30 };
            btnBrowse.Click += btnBrowse_Click;
            Button btnOK = new Button { Name = "btnOK", Text = "Backup", Location = new System.Drawing.Point(222, 42) };
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(303, 42) };
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { txtFile, btnBrowse, btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current path, so browsing again keeps the earlier choice.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Backup (*.bak)|*.bak", FileName = txtFile.Text })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                using (SqlConnection connection = DBAccess.OpenConnection())
                using (SqlCommand command = new SqlCommand("BACKUP DATABASE @Database TO DISK = @File", connection))
                {
                    // The database name comes from the opened connection, so the backup always
                    // targets whatever database DBAccess connects to.
                    command.Parameters.AddWithValue("@Database", connection.Database);
                    // BACKUP DATABASE resolves the disk path on the database server, so it must be
                    // a location the server can write to.
                    command.Parameters.AddWithValue("@File", txtFile.Text);
                    command.ExecuteNonQuery();
                }
                MessageBox.Show("The database has been backed up to " + txtFile.Text + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught here; any other exception leaves this handler
                // uncaught.
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
