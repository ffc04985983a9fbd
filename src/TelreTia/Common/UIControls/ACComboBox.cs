using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A combo box with auto-complete and a required mark.
    /// </summary>
    public class ACComboBox : ComboBox
    {
        public ACComboBox()
        {
            MaskColor = Color.Yellow;
        }

        public bool AutoComplete { get; set; }

        public string GroupMember { get; set; }

        public Color MaskColor { get; set; }

        public bool Required { get; set; }
    }

    /// <summary>
    /// An item of an ACComboBox: a value and its text.
    /// </summary>
    public class ACComboBoxItem
    {
        public ACComboBoxItem(object value, string text)
        {
            ItemValue = value;
            ItemText = text;
        }

        public object ItemValue { get; private set; }

        public string ItemText { get; private set; }

        public override string ToString()
        {
            return ItemText;
        }
    }
}
