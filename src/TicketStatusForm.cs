/*
 * Shows a ticket's missing requirements in a list that fills the form, above an OK button that
 * closes it with DialogResult.OK and also answers Enter.
 */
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
            ListBox list = new ListBox { Name = "lstRequired", Dock = DockStyle.Fill };
            // An empty list shows one placeholder line instead of a blank box.
            list.Items.AddRange(requiredList.Count == 0 ? new object[] { "Nothing is missing." } : requiredList.ToArray());
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Adding the filled list before the bottom-docked button lets the button be laid out
            // first, so the list keeps only the space above it.
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
