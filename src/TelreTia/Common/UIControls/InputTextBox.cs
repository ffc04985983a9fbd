using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A text box with an input mask and a required mark.
    /// </summary>
    public class InputTextBox : TextBox
    {
        public InputTextBox()
        {
            MaskColor = Color.Yellow;
        }

        public string DisplayMask { get; set; }

        public bool ErrorIconOnLeft { get; set; }

        public Color MaskColor { get; set; }

        public Mask Masked { get; set; }

        public int MaskedDecimalDigits { get; set; }

        public bool Required { get; set; }
    }
}
