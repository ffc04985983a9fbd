using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Reads a card from a magnetic-stripe reader (keyboard wedge): the reader types the card's
    /// track into the box and ends it with Enter, which parses it into the card number, the
    /// holder's names and the expiry month and year (four digits).
    /// </summary>
    public partial class CreditCardSwipe : Form
    {
        public string CreditCardNumber = string.Empty;
        public string FirstName = string.Empty;
        public string LastName = string.Empty;
        public string ExpirationDateMonth = string.Empty;
        public string ExpirationDateYear = string.Empty;

        private readonly TextBox txtData = new TextBox { Name = "txtData", Location = new Point(12, 32), Width = 360 };

        public bool CardPresent { get; private set; }

        public CreditCardSwipe(bool cardPresent)
        {
            CardPresent = cardPresent;
            Text = "Swipe Card";
            ClientSize = new Size(384, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Button btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(216, 64) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(297, 64), DialogResult = DialogResult.Cancel };
            btnOK.Click += delegate
            {
                if (ParseTrack(txtData.Text))
                    DialogResult = DialogResult.OK;
                else
                {
                    MessageBox.Show(this, "The card could not be read. Swipe it again.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtData.Clear();
                }
            };
            Controls.AddRange(new Control[] { new Label { Text = "Swipe the card.", Location = new Point(12, 9), AutoSize = true }, txtData, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Track 1 ("%B4111111111111111^DOE/JOHN^2707101...?") gives the number, LAST/FIRST and
        /// YYMM; track 2 (";4111111111111111=2707101...?") the number and YYMM. False when the
        /// text is neither.
        /// </summary>
        public bool ParseTrack(string data)
        {
            Match match = Regex.Match(data, @"^%?[A-Z]?(\d{12,19})\^([^\^]*)\^(\d\d)(\d\d)");
            if (!match.Success)
                match = Regex.Match(data, @"^;?(\d{12,19})=()(\d\d)(\d\d)");
            if (!match.Success)
                return false;
            string[] names = match.Groups[2].Value.Split('/');
            CreditCardNumber = match.Groups[1].Value;
            LastName = names.Length > 1 ? names[0].Trim() : string.Empty;
            FirstName = names[names.Length - 1].Trim();
            ExpirationDateYear = "20" + match.Groups[3].Value;
            ExpirationDateMonth = match.Groups[4].Value;
            return true;
        }
    }
}
