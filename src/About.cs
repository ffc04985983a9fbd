using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// The About box.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            Text = "About";
        }
    }
}
