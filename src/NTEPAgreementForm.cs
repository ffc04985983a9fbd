using System;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// The agreement shown before the program is switched to its NTEP version: agreeing registers
    /// the department's NTEP use with the licence service, then the program restarts in that mode.
    /// </summary>
    public partial class NTEPAgreementForm : Form
    {
        public NTEPAgreementForm()
        {
            Text = "NTEP Agreement";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(390, 90);
            Controls.Add(new Label { Text = "The NTEP version is licensed by the registration server. Register this installation and switch the department to the NTEP version?", Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(366, 40) });
            Button btnOK = new Button { Name = "btnOK", Text = "I agree", Location = new System.Drawing.Point(222, 57) };
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(303, 57) };
            Controls.AddRange(new Control[] { btnOK, btnCancel });
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The handler goes on after Close, so the steps below still run.
            Close();
            // A failed or refused registration stops here: UseNTEP stays as it was and no restart
            // happens.
            if (!ManagerLibrary.LicenseManager.Register())
                return;
            // The setting is read at the current department's level, with false as its default,
            // and then written back as "True".
            AppSetting useNTEP = DBAccess.GetAppSetting("UseNTEP", false, null, BOLibrary.CurrentDepartment, null);
            useNTEP.Value = "True";
            useNTEP.Write();
            // The program closes and starts again, so it comes up with UseNTEP already set.
            Application.Restart();
        }
    }
}
