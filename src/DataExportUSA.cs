/*
 * Writes ticket lines of the current department between two chosen dates to a CSV file. The Export
 * handler fills a DataTable from the OrdersDetails stored procedure. It then writes a header of
 * column names and one line per row, passing each field through CsvValue. The row count or the
 * error text goes to the result label, and the form stays open either way.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Exports data to files: the ticket lines of the current department in a date range, one CSV
    /// row each, with the names of the client, vehicle and product (procedure OrdersDetails).
    /// </summary>
    public partial class DataExportUSA : Form
    {
        private readonly DateTimePicker dtpFrom = new DateTimePicker { Name = "dtpFrom", Format = DateTimePickerFormat.Short, Location = new Point(90, 12), Width = 110 };
        private readonly DateTimePicker dtpTo = new DateTimePicker { Name = "dtpTo", Format = DateTimePickerFormat.Short, Location = new Point(240, 12), Width = 110 };
        private readonly TextBox txtFile = new TextBox { Name = "txtFile", Location = new Point(80, 42), Width = 400 };
        private readonly Label lblResult = new Label { Name = "lblResult", Location = new Point(12, 106), Size = new Size(506, 40) };

        public DataExportUSA()
        {
            Text = "Data Export";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(530, 150);

            Button browse = new Button { Text = "...", Location = new Point(486, 41), Size = new Size(32, 23) };
            browse.Click += btnBrowse_Click;
            Button ok = new Button { Name = "btnOK", Text = "Export", Location = new Point(80, 74), Size = new Size(75, 25) };
            ok.Click += btnOK_Click;
            Button close = new Button { Text = "Close", Location = new Point(161, 74), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Tickets from", Location = new Point(12, 15), AutoSize = true }, dtpFrom,
                new Label { Text = "to", Location = new Point(215, 15), AutoSize = true }, dtpTo,
                new Label { Text = "File", Location = new Point(12, 45), AutoSize = true }, txtFile, browse, ok, close, lblResult });
            CancelButton = close;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*", DefaultExt = "csv" })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path stops here, before any database work.
            if (txtFile.Text.Trim().Length == 0)
            {
                lblResult.Text = "Choose the file to write.";
                return;
            }
            try
            {
                DataTable rows = new DataTable();
                using (SqlConnection connection = DBAccess.OpenConnection())
                using (SqlDataAdapter adapter = new SqlDataAdapter("OrdersDetails", connection))
                {
                    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                    adapter.SelectCommand.Parameters.AddWithValue("@StartDate", dtpFrom.Value.Date);
                    // The end is sent as the midnight after the chosen day. For example, 1 March
                    // to 3 March sends 1 March 00:00 and 4 March 00:00, so every time on the last
                    // day falls before the end.
                    adapter.SelectCommand.Parameters.AddWithValue("@EndDate", dtpTo.Value.Date.AddDays(1));
                    // The current department's ID is passed as a string.
                    adapter.SelectCommand.Parameters.AddWithValue("@DepartmentID", BOLibrary.CurrentDepartment.ID.ToString());
                    adapter.Fill(rows);
                }
                // The header comes from the returned columns, so the CSV follows whatever columns
                // the procedure yields. With no rows, the file still gets its header line.
                // File.WriteAllLines overwrites an existing file.
                File.WriteAllLines(txtFile.Text, new[] { string.Join(",", rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                    .Concat(rows.Rows.Cast<DataRow>().Select(row => string.Join(",", row.ItemArray.Select(CsvValue)))));
                lblResult.Text = rows.Rows.Count + " ticket line(s) exported to " + txtFile.Text;
            }
            catch (Exception ex)
            {
                // Any failure, from opening the connection to writing the file, is shown in the
                // label instead of a message box.
                lblResult.Text = ex.Message;
            }
        }

        /// <summary>
        /// A value as a CSV field: quoted, with its quotes doubled, when it holds a comma, a quote or a line break.
        /// </summary>
        private static string CsvValue(object value)
        {
            // Convert.ToString turns DBNull into an empty string, so NULL columns become empty
            // fields.
            string text = Convert.ToString(value);
            // For example, a,b is written as "a,b" and say "hi" as "say ""hi"""; text without a
            // comma, quote or line break is written unchanged.
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }
    }
}
