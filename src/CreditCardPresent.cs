using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Charges a card that is present (swiped at a terminal), for an order or on its own.
    /// </summary>
    public partial class CreditCardPresent : Form
    {
        public bool Successful = false;
        public decimal AmountCharged = 0;

        public CreditCardPresent()
        {
            Text = "Credit Card";
        }

        public CreditCardPresent(Order order)
            : this()
        {
            Order = order;
        }

        public Order Order { get; private set; }
    }
}
