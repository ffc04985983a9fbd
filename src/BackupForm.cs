using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Backs up the database.
    /// </summary>
    public partial class BackupForm : Form
    {
        public BackupForm()
        {
            Text = "Backup";
        }
    }
}
