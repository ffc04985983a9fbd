using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Imports customers, sellers, products and vehicles from a file.
    /// </summary>
    public partial class Importer : Form
    {
        public Importer()
        {
            Text = "Data Import";
        }
    }
}
