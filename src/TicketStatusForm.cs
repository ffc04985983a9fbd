using System.Collections.Generic;
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Lists what a ticket still needs before it can be finished.
    /// </summary>
    public partial class TicketStatusForm : Form
    {
        public List<string> RequiredList { get; private set; }

        public TicketStatusForm(List<string> requiredList)
        {
            RequiredList = requiredList;
            Text = "Ticket Status";
        }
    }
}
