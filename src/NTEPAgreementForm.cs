using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// The agreement shown before the program is switched to its NTEP version.
    /// </summary>
    public partial class NTEPAgreementForm : Form
    {
        public NTEPAgreementForm()
        {
            Text = "NTEP Agreement";
        }
    }
}
