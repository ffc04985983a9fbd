using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Makes the selector window of an editor.
    /// </summary>
    public static class Selector
    {
        public static Content ObjectSelector(Editors editor, object parentObject, bool readAll)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The list of a table's rows inside a selector window.
    /// </summary>
    public class SelectorControl : UserControl
    {
        /// <summary>
        /// The company or department the rows belong to, or null.
        /// </summary>
        public object ParentObject { get; set; }

        public void RefreshFindObjects()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A box that picks one object of an editor by typing or from its selector.
    /// </summary>
    public class QuickSelectorControl : UserControl
    {
        private object m_SelectedObject;

        public QuickSelectorControl()
        {
            MaskColor = Color.Yellow;
        }

        public event EventHandler SelectedObjectChanged;

        public bool AutoShowSelector { get; set; }

        public string Criteria { get; set; }

        public string DisplayMask { get; set; }

        public bool ErrorIconOnLeft { get; set; }

        public bool KeyPressDisabled { get; set; }

        public Color MaskColor { get; set; }

        public Mask Masked { get; set; }

        public int MaskedDecimalDigits { get; set; }

        public Editors ObjectType { get; set; }

        public object ParentObject { get; set; }

        /// <summary>
        /// The columns the typed text is matched against, as "Name:type,...".
        /// </summary>
        public string QuickFilterColumns { get; set; }

        public bool Required { get; set; }

        public IList SelectedObjects { get; set; }

        public ObjectSelectionTypes SelectionTypes { get; set; }

        public bool ShowOnlyRefNo { get; set; }

        public string TextColumn { get; set; }

        public object SelectedObject
        {
            get { return m_SelectedObject; }
            set
            {
                if (m_SelectedObject == value)
                    return;
                m_SelectedObject = value;
                if (SelectedObjectChanged != null)
                    SelectedObjectChanged(this, EventArgs.Empty);
            }
        }
    }
}
