using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Exports data to files.
    /// </summary>
    public partial class DataExportUSA : Form
    {
        public DataExportUSA()
        {
            Text = "Data Export";
        }
    }
}
