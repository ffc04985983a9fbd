using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Asks the user to count and confirm the cash drawer balance at the start or end of a shift.
    /// </summary>
    public partial class CashDrawerConfirmation : Form
    {
        public enum DrawerMessage
        {
            Start,
            End
        }

        public CashDrawerConfirmation(CashDrawer cashDrawer, DrawerMessage message)
        {
            CashDrawer = cashDrawer;
            Message = message;
            Text = "Cash Drawer";
        }

        public CashDrawer CashDrawer { get; private set; }

        public DrawerMessage Message { get; private set; }
    }
}
