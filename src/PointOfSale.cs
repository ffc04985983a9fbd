using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Takes a cash payment for an order; OK when paid.
    /// </summary>
    public partial class PointOfSale : Form
    {
        public decimal AmountTendered = 0;
        public decimal AmountCharged = 0;

        public Order Order { get; private set; }

        public PointOfSale(Order order)
        {
            Order = order;
            Text = "Point of Sale";
        }
    }
}
