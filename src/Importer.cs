/*
 * Imports records from a CSV file by handing the chosen type and path to an import reader, which
 * writes the records and logs failures to files. The combo box lists the ImportType names, so the
 * chosen text parses straight back to an enum value. After Import returns, the handler reads the
 * errors file to correct the success count. When any record failed, it also lists those error
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Imports customers, sellers, products and vehicles from a file.
    /// </summary>
    public partial class Importer : Form
    {
        private readonly ComboBox cmbType = new ComboBox { Name = "cmbType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(80, 12), Width = 200 };
        private readonly TextBox txtFile = new TextBox { Name = "txtFile", Location = new Point(80, 42), Width = 400 };
        private readonly TextBox txtResult = new TextBox { Name = "txtResult", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 108), Size = new Size(506, 250) };

        public Importer()
        {
            Text = "Data Import";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(530, 370);

            // The items are the enum names in declaration order, and the first one is preselected
            // so that Enum.Parse always receives a valid name.
            cmbType.Items.AddRange(Enum.GetNames(typeof(ImportType)));
            cmbType.SelectedIndex = 0;
            Button browse = new Button { Text = "...", Location = new Point(486, 41), Size = new Size(32, 23) };
            browse.Click += btnBrowse_Click;
            Button ok = new Button { Name = "btnOK", Text = "Import", Location = new Point(80, 74), Size = new Size(75, 25) };
            ok.Click += btnOK_Click;
            Button close = new Button { Text = "Close", Location = new Point(161, 74), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Import", Location = new Point(12, 15), AutoSize = true }, cmbType,
                new Label { Text = "CSV file", Location = new Point(12, 45), AutoSize = true }, txtFile, browse, ok, close, txtResult });
            CancelButton = close;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
        }

        /// <summary>
        /// Reads the file with the import reader of the chosen type, which writes its records, and
        /// shows how many were imported and each failed line with its reason.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // The import directory is created before the reader runs; CreateDirectory does
                // nothing if it already exists.
                Directory.CreateDirectory(ImportFormatReader.ImportDirectory);
                IImportFormatReader reader = ImportFormatReader.ImportReader(ImportFormat.CSV, (ImportType)Enum.Parse(typeof(ImportType), cmbType.Text), txtFile.Text);
                List<ImportInfo> records = reader.Import();
                // The errors file is read only after Import returns, so it must exist by then;
                // otherwise the read throws and its message is shown in place of the result.
                string[] errors = File.ReadAllLines(ImportFormatReader.ErrorsFilePath);
                // Records that failed at the database write are subtracted from the count. For
                // example, 10 returned records with 2 lines starting "SQL WRITE ERROR" report 8
                // imported.
                int imported = records.Count - errors.Count(line => line.StartsWith("SQL WRITE ERROR"));
                // The saved-file path and the error lines are added only when FailedRecords is
                // nonzero.
                txtResult.Text = imported + " record(s) imported, " + reader.FailedRecords + " failed." + (reader.FailedRecords == 0 ? string.Empty : Environment.NewLine
                    + "The failed lines are saved in " + ImportFormatReader.FailedImportsFilePath + Environment.NewLine + string.Join(Environment.NewLine, errors));
            }
            catch (Exception ex)
            {
                txtResult.Text = ex.Message;
            }
            finally
            {
                // The cursor is reset in finally, so it never stays busy after an error.
                Cursor = Cursors.Default;
            }
        }
    }
}
