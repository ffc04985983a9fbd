using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Charges a card that is present, for an order or on its own: the payment form of a card not
    /// present, whose card is swiped into its Swipe dialog.
    /// </summary>
    public partial class CreditCardPresent : CreditCardNotPresent
    {
        /// <summary>A payment on its own: the amount is typed.</summary>
        public CreditCardPresent()
            : this(new Order { Department = BOLibrary.CurrentDepartment })
        {
            ((TextBox)Controls["txtTotalAmount"]).ReadOnly = false;
        }

        public CreditCardPresent(Order order)
            : base(order)
        {
            Text = "Credit Card";
        }
    }
}
