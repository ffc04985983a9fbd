/*
 * Shows a modal dialog for counting a cash drawer at the start or end of a shift. The constructor
 * reloads the drawer and pre-fills the balance box with its stored balance. OK parses the typed
 * amount, writes it through the drawer and closes the dialog with DialogResult.OK. Cancel closes
 * without writing, so the stored balance changes only on a valid OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Asks the user to count and confirm the cash drawer balance at the start or end of a shift;
    /// OK writes the counted balance.
    /// </summary>
    public partial class CashDrawerConfirmation : Form
    {
        /// <summary>
        /// Changes only the word at the start of the prompt; both values save the balance the same
        /// way.
        /// </summary>
        public enum DrawerMessage
        {
            Start,
            End
        }

        private readonly TextBox txtBalance = new TextBox { Name = "txtBalance", Location = new Point(130, 42) };

        public CashDrawerConfirmation(CashDrawer cashDrawer, DrawerMessage message)
        {
            CashDrawer = cashDrawer;
            Message = message;
            Text = "Cash Drawer";
            ClientSize = new Size(300, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            // Reloading first makes the box show the latest stored balance, formatted with two
            // decimals, rather than whatever the passed object last held.
            cashDrawer.Reload();
            txtBalance.Text = cashDrawer.Balance.ToString("0.00");
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(130, 75) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(213, 75), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.AddRange(new Control[] { new Label { Text = (message == DrawerMessage.Start ? "Start" : "End") + " of shift: count the cash in " + cashDrawer.Name + ".", Location = new Point(12, 12), AutoSize = true },
                new Label { Text = "Balance", Location = new Point(12, 45), AutoSize = true }, txtBalance, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public CashDrawer CashDrawer { get; private set; }

        public DrawerMessage Message { get; private set; }

        private void btnOK_Click(object sender, EventArgs e)
        {
            decimal balance;
            // Parsing follows the current culture, so where the decimal separator is a comma,
            // "12,50" is read as 12.50; text such as "abc" shows the warning and keeps the dialog
            // open.
            if (!decimal.TryParse(txtBalance.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out balance))
            {
                MessageBox.Show(this, "The balance is not a number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            CashDrawer.Balance = balance;
            CashDrawer.Write();
            // DialogResult is set only after Write returns, so the dialog closes with OK only once
            // the balance has been written.
            DialogResult = DialogResult.OK;
        }
    }
}
