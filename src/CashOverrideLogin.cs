using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Supervisor login needed to dispense an amount at or above the cash machine threshold; answers Yes or No.
    /// </summary>
    public partial class CashOverrideLogin : Form
    {
        public CashOverrideLogin()
        {
            Text = "Cash Override";
        }
    }
}
