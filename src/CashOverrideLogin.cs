using System.Windows.Forms;
using TelreTia.Common.Editors;

namespace Weighing_System
{
    /// <summary>
    /// Supervisor login needed to dispense an amount at or above the cash machine threshold: a user
    /// of an administrators' profile, by name and password. Answers Yes for a supervisor, else No.
    /// </summary>
    public partial class CashOverrideLogin : Login
    {
        public CashOverrideLogin()
            : base("default")
        {
            Text = "Cash Override";
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !User.Profile.IsAdministrator)
            {
                MessageBox.Show(this, "The user is not a supervisor.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                e.Cancel = true;
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            DialogResult = DialogResult == DialogResult.OK ? DialogResult.Yes : DialogResult.No;
            base.OnFormClosed(e);
        }
    }
}
