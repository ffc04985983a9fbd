/*
 * Takes a cash payment for an order. The constructor works out what is left to charge: the order
 * total, or the waste total for a recycling department, less the payments already made when
 * several payments are allowed. Every edit of either amount box updates the change shown. OK
 * records a Payment of the charged amount, leaves both amounts in the public fields for the caller
 * and closes the form with OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Takes a cash payment for an order: the amount charged (what is left to pay; typed when
    /// multiple payments are allowed), the amount tendered and the change. OK records the payment.
    /// </summary>
    public partial class PointOfSale : Form
    {
        /// <summary>
        /// These are set only when OK succeeds, so they stay 0 after Cancel.
        /// </summary>
        public decimal AmountTendered = 0;
        public decimal AmountCharged = 0;

        /// <summary>
        /// The initializer reads AllowMultiplePayments when the form is created, so the charged
        /// amount is editable only when several payments are allowed.
        /// </summary>
        private readonly TextBox txtAmountCharged = new TextBox { Name = "txtAmountCharged", Location = new Point(130, 12), ReadOnly = !BOLibrary.AllowMultiplePayments };
        private readonly TextBox txtAmountTendered = new TextBox { Name = "txtAmountTendered", Location = new Point(130, 42) };
        private readonly Label lblChange = new Label { Name = "lblChange", Location = new Point(130, 75), AutoSize = true, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };

        public Order Order { get; private set; }

        public PointOfSale(Order order)
        {
            Order = order;
            Text = "Point of Sale";
            ClientSize = new Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            decimal total = BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Recycling ? order.Lines.TotalOrderWaste() : order.Lines.TotalOrder();
            if (BOLibrary.AllowMultiplePayments)
                total -= DBAccess.GetSum("Payments", "Value", "RecordDeleted = 0 AND OrderId = " + order.ID);
            txtAmountCharged.Text = total.ToString("0.00");
            txtAmountCharged.TextChanged += delegate { ShowChange(); };
            txtAmountTendered.TextChanged += delegate { ShowChange(); };
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(130, 105) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(213, 105), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.AddRange(new Control[] { new Label { Text = "Amount charged", Location = new Point(12, 15), AutoSize = true }, txtAmountCharged,
                new Label { Text = "Amount tendered", Location = new Point(12, 45), AutoSize = true }, txtAmountTendered,
                new Label { Text = "Change", Location = new Point(12, 75), AutoSize = true }, lblChange, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Focus starts in the tendered box, so the cash can be typed at once and Enter then
            // runs OK.
            ActiveControl = txtAmountTendered;
        }

        private static decimal Amount(TextBox text)
        {
            decimal amount;
            // An empty box, or text that can't be parsed in the current culture, counts as 0.
            return decimal.TryParse(text.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount) ? amount : 0;
        }

        private void ShowChange()
        {
            decimal change = Amount(txtAmountTendered) - Amount(txtAmountCharged);
            // For example, 40 tendered against 30.00 charged shows 10.00; while the cash tendered
            // is short, the label stays blank.
            lblChange.Text = change >= 0 ? change.ToString("0.00") : string.Empty;
        }

        /// <summary>Records the cash payment of the amount charged, when enough is tendered.</summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Too little cash stops here: the form stays open and nothing is written. An empty
            // tendered box passes only when the charge is 0 or less.
            if (Amount(txtAmountTendered) < Amount(txtAmountCharged))
            {
                MessageBox.Show(this, "The amount tendered is less than the amount charged.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            AmountTendered = Amount(txtAmountTendered);
            AmountCharged = Amount(txtAmountCharged);
            Payment payment = new Payment();
            // The supplier is charged when the order has one (a non-zero ID); otherwise the client
            // is.
            payment.Client = Order.Supplier.ID != 0 ? Order.Supplier : Order.Client;
            payment.Order = Order;
            payment.PaymentDateTime = DateTime.Now;
            payment.Type = Payment.PaymentTypes.Cash;
            // The payment records the amount charged, not the cash tendered, so the change is
            // never stored.
            payment.Value = AmountCharged;
            payment.Write();
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
