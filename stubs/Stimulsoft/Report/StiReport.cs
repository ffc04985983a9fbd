// Replacement for Stimulsoft.Report (Stimulsoft Reports.Net, a commercial report engine that is
// not available here): the members the program calls. It renders a template as plain text lines
// from the data and variables it is given, exports them as PDF (through PDFsharp) or text, and
// prints them through System.Drawing.Printing.
//
// A template (.mrt) is a text file; each line is "Band: text", the band one of
//   Title   once, before everything else      Group   when its text changes from one row to the next
//   Data    once for each data row            Footer  after the rows of each group
//   Summary once, after everything else
// In a text, {Name} is the column of the current row (a "DataSource1." prefix is allowed) or a
// variable; {Sum(Name)} is the column's sum and {Count(Name)} the number of its distinct values,
// over the group in a Footer and over all rows elsewhere. ":format" after a name formats the value
// with that .NET format, or with the format held by the variable of that name. A tab starts a column.

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace Stimulsoft.Report
{
    public enum StiExportFormat
    {
        Pdf,
        Text
    }

    /// <summary>
    /// A report: a template (.mrt) filled with registered data, rendered and exported.
    /// </summary>
    public class StiReport : IDisposable
    {
        private const int LinesPerPage = 60;
        private readonly Dictionary<string, object> m_Variables = new Dictionary<string, object>();
        private string[] m_Template = new string[0];
        private readonly List<string> m_Lines = new List<string>();

        static StiReport()
        {
            GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        public StiReport()
        {
            Dictionary = new StiDictionary();
            DataSources = new List<DataSet>();
        }

        public StiDictionary Dictionary { get; private set; }

        /// <summary>
        /// The data sets registered with RegData.
        /// </summary>
        public List<DataSet> DataSources { get; private set; }

        /// <summary>
        /// A report variable.
        /// </summary>
        public object this[string name]
        {
            get { return m_Variables[name]; }
            set { m_Variables[name] = value; }
        }

        /// <summary>
        /// Loads the template, dropping the data registered for the previous one.
        /// </summary>
        public void Load(string path)
        {
            m_Template = File.ReadAllLines(path);
            DataSources.Clear();
            m_Lines.Clear();
        }

        public void RegData(DataSet dataSet)
        {
            DataSources.Add(dataSet);
        }

        /// <summary>
        /// The templates hold no code, so there is nothing to compile.
        /// </summary>
        public void Compile()
        {
        }

        public void Render(bool showProgress)
        {
            List<DataRow> rows = DataSources.SelectMany(d => d.Tables.Cast<DataTable>()).SelectMany(t => t.Rows.Cast<DataRow>()).ToList();
            m_Lines.Clear();
            Band("Title", rows.FirstOrDefault(), rows);
            string group = null;
            List<DataRow> groupRows = new List<DataRow>();
            foreach (DataRow row in rows)
            {
                string header = string.Join("\n", Lines("Group", row, rows));
                if (header != group && group != null)
                {
                    Band("Footer", groupRows.Last(), groupRows);
                    groupRows = new List<DataRow>();
                }
                if (header != group && header.Length > 0)
                    m_Lines.AddRange(header.Split('\n'));
                group = header;
                groupRows.Add(row);
                Band("Data", row, groupRows);
            }
            if (groupRows.Count > 0)
                Band("Footer", groupRows.Last(), groupRows);
            Band("Summary", rows.LastOrDefault(), rows);
        }

        public void ExportDocument(StiExportFormat format, string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                ExportDocument(format, stream);
        }

        public void ExportDocument(StiExportFormat format, Stream stream)
        {
            if (format == StiExportFormat.Text)
            {
                byte[] text = Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, m_Lines) + Environment.NewLine);
                stream.Write(text, 0, text.Length);
                return;
            }
            using (PdfDocument document = new PdfDocument())
            {
                XFont font = new XFont("Courier New", 9);
                for (int first = 0; first == 0 || first < m_Lines.Count; first += LinesPerPage)
                    using (XGraphics graphics = XGraphics.FromPdfPage(document.AddPage()))
                        for (int i = first; i < Math.Min(first + LinesPerPage, m_Lines.Count); i++)
                            DrawLine(m_Lines[i], 40, 50 + (i - first) * 12, 100, (s, x, y) => graphics.DrawString(s, font, XBrushes.Black, x, y));
                document.Save(stream, false);
            }
        }

        /// <summary>
        /// Prints the rendered report, as many copies as the printer settings ask for.
        /// </summary>
        public void Print(bool showPrintDialog, PrinterSettings printerSettings)
        {
            int next = 0;
            using (Font font = new Font(FontFamily.GenericMonospace, 9))
            using (PrintDocument document = new PrintDocument { PrinterSettings = printerSettings })
            {
                document.BeginPrint += delegate { next = 0; };
                document.PrintPage += (sender, e) =>
                {
                    for (float y = e.MarginBounds.Top; next < m_Lines.Count && y + font.Height <= e.MarginBounds.Bottom; y += font.Height)
                        DrawLine(m_Lines[next++], e.MarginBounds.Left, y, 100, (s, x, top) => e.Graphics.DrawString(s, font, Brushes.Black, (float)x, (float)top));
                    e.HasMorePages = next < m_Lines.Count;
                };
                document.Print();
            }
        }

        public void Dispose()
        {
        }

        private static void DrawLine(string line, double left, double top, double column, Action<string, double, double> draw)
        {
            string[] cells = line.Split('\t');
            for (int i = 0; i < cells.Length; i++)
                draw(cells[i], left + i * column, top);
        }

        private void Band(string band, DataRow row, List<DataRow> scope)
        {
            m_Lines.AddRange(Lines(band, row, scope));
        }

        private IEnumerable<string> Lines(string band, DataRow row, List<DataRow> scope)
        {
            foreach (string line in m_Template)
                if (line.StartsWith(band + ":"))
                    yield return Regex.Replace(line.Substring(band.Length + 1).TrimStart(' '), @"\{([^{}]+)\}", m => Evaluate(m.Groups[1].Value, row, scope));
        }

        private string Evaluate(string expression, DataRow row, List<DataRow> scope)
        {
            string format = null;
            int colon = expression.IndexOf(':');
            if (colon >= 0)
            {
                format = expression.Substring(colon + 1);
                expression = expression.Substring(0, colon);
                if (m_Variables.ContainsKey(format))
                    format = Convert.ToString(m_Variables[format]);
            }

            object value;
            Match total = Regex.Match(expression, @"^(Sum|Count)\((.+)\)$");
            if (total.Success)
            {
                string column = Name(total.Groups[2].Value);
                IEnumerable<object> values = scope.Where(r => r.Table.Columns.Contains(column)).Select(r => r[column]);
                value = total.Groups[1].Value == "Sum" ? (object)values.Where(v => v != DBNull.Value).Sum(v => Convert.ToDecimal(v)) : values.Distinct().Count();
            }
            else if (row != null && row.Table.Columns.Contains(Name(expression)))
                value = row[Name(expression)];
            else
                m_Variables.TryGetValue(expression, out value);

            IFormattable formattable = value as IFormattable;
            return formattable != null && !string.IsNullOrEmpty(format) ? formattable.ToString(format, null) : Convert.ToString(value);
        }

        private static string Name(string reference)
        {
            return reference.Substring(reference.LastIndexOf('.') + 1).Trim();
        }
    }

    /// <summary>
    /// The report's dictionary: its database connections.
    /// </summary>
    public class StiDictionary
    {
        public List<object> Databases { get; } = new List<object>();
    }
}
