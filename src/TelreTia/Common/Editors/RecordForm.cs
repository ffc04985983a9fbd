/*
 * Builds an edit dialog with one row for every column of the given DataTable, except the
 * bookkeeping columns and the parent column. Each row pairs a label with a ColumnEditor, which
 * creates a check box, an enum name list or a text box and remembers the starting value. On OK,
 * each editor converts its control back into a typed value. Only values that differ from the
 * starting value are put into the PersistentObject's fields. The object is then written, and any
 * exception is shown while the dialog stays open. Callers check for DialogResult.OK to know that
 * the write succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Edits one business object over its table's columns (a text box or check box per column, a
    /// list of names for a column of EnumColumns) and writes it on OK.
    /// </summary>
    internal class RecordForm : Form
    {
        /// <summary>
        /// These columns are skipped when the dialog is built. The match ignores case, so
        /// "recorddeleted" is skipped as well.
        /// </summary>
        private static readonly string[] FixedColumns = { "ID", "RecordCreated", "RecordEdited", "RecordDeleted" };

        /// <summary>The columns that hold the int value of an enum (ProfilePermissions), by name.</summary>
        internal static readonly Dictionary<string, Type> EnumColumns = new Dictionary<string, Type> { { "Editor", typeof(Editors) }, { "Permission", typeof(Permissions) } };

        private readonly PersistentObject m_Object;
        /// <summary>
        /// Editors are stored in row order. An editor's index in this list is also its row in the
        /// layout panel.
        /// </summary>
        private readonly List<ColumnEditor> m_Editors = new List<ColumnEditor>();

        public RecordForm(string caption, DataTable table, PersistentObject obj, string parentColumn)
        {
            m_Object = obj;

            // For example, the caption is "Clients - new" for an unsaved object and "Clients - 12"
            // for the object with ID 12.
            Text = caption + (obj.IsNew ? " - new" : " - " + obj.ID);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            TableLayoutPanel fields = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true, Padding = new Padding(8) };
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            fields.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            foreach (DataColumn column in table.Columns)
            {
                // The parent column is left off the dialog, so the object keeps whatever parent ID
                // it already holds.
                if (FixedColumns.Contains(column.ColumnName, StringComparer.OrdinalIgnoreCase) || column.ColumnName == parentColumn)
                    continue;
                // A new object gives every editor a null original, so any value the user fills in
                // counts as a change.
                ColumnEditor editor = new ColumnEditor(column, obj.IsNew ? null : FieldValue(obj, column.ColumnName));
                fields.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
                // m_Editors.Count is read before the editor is added, so the label and its control
                // land on the same new row.
                fields.Controls.Add(new Label { Text = column.ColumnName, AutoSize = true, Anchor = AnchorStyles.Left }, 0, m_Editors.Count);
                fields.Controls.Add(editor.Control, 1, m_Editors.Count);
                m_Editors.Add(editor);
            }
            // A final row set to 100% takes up the leftover height, which keeps the fixed 26-pixel
            // rows packed at the top.
            fields.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            fields.RowCount = m_Editors.Count + 1;

            Button ok = new Button { Name = "btnOK", Text = "OK", Size = new Size(75, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            Button cancel = new Button { Name = "btnCancel", Text = "Cancel", Size = new Size(75, 25), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            ok.Click += btnOK_Click;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);

            Controls.Add(fields);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // The height is 60 plus 30 per editor, capped at 640. For example, 5 editors give 210,
            // while 20 editors would give 660 and are capped at 640, with AutoScroll reaching the
            // rest.
            ClientSize = new Size(480, Math.Min(60 + 30 * m_Editors.Count, 640));
            // The buttons are placed after ClientSize is set so that buttons.Width is the docked
            // panel's final width. Cancel sits 87 pixels from the right edge, and OK sits 81
            // pixels further left.
            cancel.Location = new Point(buttons.Width - 87, 8);
            ok.Location = new Point(buttons.Width - 168, 8);
        }

        /// <summary>
        /// A field's value as shown: null when empty, the ID when it holds a business object.
        /// </summary>
        private static object FieldValue(PersistentObject obj, string column)
        {
            object value = obj[column].Value;
            if (value is DBNull)
                return null;
            // A field that refers to another business object is shown and compared by that
            // object's ID.
            if (value is PersistentObject)
                return ((PersistentObject)value).ID;
            return value;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Editors are checked in order. At the first value that does not convert, the dialog
            // reports it, focuses that control and stays open. The fields of earlier editors have
            // already been assigned to m_Object by then, but nothing has been written.
            foreach (ColumnEditor editor in m_Editors)
            {
                object value;
                if (!editor.TryGetValue(out value))
                {
                    MessageBox.Show(this, editor.Column.ColumnName + ": \"" + editor.Control.Text + "\" is not a valid " + editor.Column.DataType.Name + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    editor.Control.Focus();
                    return;
                }
                // A department's transaction key is kept encrypted, as the card payment reads it.
                if (m_Object is Department && editor.Column.ColumnName == "TransactionKey" && value != null && !Equals(value, editor.Original))
                    value = Engine.Encryptor.Encrypt((string)value);
                // Unchanged fields are not touched. A null value is stored as DBNull.Value.
                if (!Equals(value, editor.Original))
                    m_Object[editor.Column.ColumnName].Value = value ?? DBNull.Value;
            }

            // A failed write is reported and the dialog stays open, so the user can correct the
            // values and press OK again.
            try
            {
                m_Object.Write();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The input control of one column and the value it started with.
        /// </summary>
        private class ColumnEditor
        {
            public ColumnEditor(DataColumn column, object original)
            {
                Column = column;
                Original = original;
                if (column.DataType == typeof(bool))
                {
                    // The original is normalised to a bool, with null becoming false. An unchecked
                    // box on a new record then equals its original and is not written.
                    Original = original != null && Convert.ToBoolean(original);
                    Control = new CheckBox { Checked = (bool)Original };
                }
                else if (EnumColumns.TryGetValue(column.ColumnName, out m_EnumType))
                {
                    ComboBox names = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
                    // The empty first entry stands for "no value" and maps back to null in
                    // TryGetValue.
                    names.Items.Add(string.Empty);
                    // Distinct drops enum members that share a value, so every stored value
                    // appears exactly once, under the name Enum.GetName returns for it.
                    names.Items.AddRange(Enum.GetValues(m_EnumType).Cast<object>().Distinct().Select(v => Enum.GetName(m_EnumType, v)).ToArray());
                    names.SelectedItem = original == null ? string.Empty : Enum.GetName(m_EnumType, original);
                    Control = names;
                }
                else
                {
                    // Column types that are not IConvertible are shown read-only, and TryGetValue
                    // then hands back their original unchanged.
                    bool editable = typeof(IConvertible).IsAssignableFrom(column.DataType);
                    Control = new TextBox { Text = original == null ? string.Empty : Convert.ToString(original, CultureInfo.CurrentCulture), ReadOnly = !editable, Dock = DockStyle.Fill };
                }
                Control.Name = column.ColumnName;
            }

            private readonly Type m_EnumType;

            public DataColumn Column { get; private set; }

            public object Original { get; private set; }

            public Control Control { get; private set; }

            /// <summary>
            /// The typed value of the control (null when empty); false when the text does not convert.
            /// </summary>
            public bool TryGetValue(out object value)
            {
                // The value starts as the original, which is what a read-only text box returns.
                value = Original;
                if (Control is CheckBox)
                {
                    value = ((CheckBox)Control).Checked;
                    return true;
                }
                if (Control is ComboBox)
                {
                    string name = (string)((ComboBox)Control).SelectedItem;
                    // The selected name is turned back into the int that the column stores. The
                    // empty entry gives null.
                    value = name == string.Empty ? null : (object)Convert.ToInt32(Enum.Parse(m_EnumType, name));
                    return true;
                }
                if (((TextBox)Control).ReadOnly)
                    return true;
                string text = Control.Text.Trim();
                if (text.Length == 0)
                {
                    // Clearing a string column that had a value gives an empty string, not null.
                    // For example, an original "abc" that is cleared becomes "", while a field
                    // that was null and stays empty remains null and counts as unchanged.
                    value = Column.DataType == typeof(string) && Original != null ? string.Empty : null;
                    return true;
                }
                if (Column.DataType == typeof(string))
                {
                    // String columns take the untrimmed text. The trimmed text is only used to
                    // test for emptiness.
                    value = Control.Text;
                    return true;
                }
                try
                {
                    // The conversion follows the current culture, so under a comma-decimal culture
                    // "1,5" becomes 1.5. Text that does not parse, or "300" for a byte column,
                    // returns false and is reported by btnOK_Click.
                    value = Convert.ChangeType(text, Column.DataType, CultureInfo.CurrentCulture);
                    return true;
                }
                catch (FormatException)
                {
                    return false;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
        }
    }
}
