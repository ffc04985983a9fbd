using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Warns how many tickets or days are left on the licence.
    /// </summary>
    public partial class TicketsLeftWarning : Form
    {
        public string Message { get; private set; }

        public TicketsLeftWarning(string message)
        {
            Message = message;
            Text = "Warning";
        }
    }
}
