using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Reads a card from a magnetic-stripe reader (keyboard wedge).
    /// </summary>
    public partial class CreditCardSwipe : Form
    {
        public string CreditCardNumber = string.Empty;
        public string FirstName = string.Empty;
        public string LastName = string.Empty;
        public string ExpirationDateMonth = string.Empty;
        public string ExpirationDateYear = string.Empty;

        public bool CardPresent { get; private set; }

        public CreditCardSwipe(bool cardPresent)
        {
            CardPresent = cardPresent;
            Text = "Swipe Card";
        }
    }
}
