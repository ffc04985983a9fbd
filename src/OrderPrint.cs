using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Prints an order (receipt, label, invoice) from a text template on a local printer. The
    /// template's {Nr} (ticket number), {WN} (weighing number), {Veh}, {Dep}, {Date}, {Time},
    /// {Client}, {Seller}, {Prod}, {First}, {Second}, {Net} and {Amount} are the order's; a template
    /// line that holds {Prod} is repeated for each line of the order, with that line's product,
    /// weighings, net weight and amount, and elsewhere {Net} and {Amount} are the order's totals.
    /// </summary>
    public class OrderPrint
    {
        private Order m_Order;

        public OrderPrint(Order order)
        {
            m_Order = order;
        }

        public void PrintOrder(string templatePath, string printerName)
        {
            PrintText(PrintPreviewOrder(templatePath, printerName), printerName, 1);
        }

        /// <summary>
        /// The text that PrintOrder would print.
        /// </summary>
        public string PrintPreviewOrder(string templatePath, string printerName)
        {
            StringBuilder text = new StringBuilder();
            foreach (string line in File.ReadAllText(templatePath).Replace("\r", string.Empty).TrimEnd('\n').Split('\n'))
                if (line.Contains("{Prod}"))
                    foreach (OrderLine orderLine in m_Order.Lines.Where(l => !l.IsDeleted))
                        text.AppendLine(FillLine(line, orderLine));
                else
                    text.AppendLine(FillLine(line, null));
            return text.ToString();
        }

        /// <summary>The line with the order's values, and those of the order line when one is given.</summary>
        internal string FillLine(string line, OrderLine orderLine)
        {
            DateTime time = m_Order.Finish_DateTime == DateTime.MinValue ? DateTime.Now : m_Order.Finish_DateTime;
            return line.Replace("{Nr}", m_Order.DepRunningNo.ToString()).Replace("{WN}", m_Order.ID.ToString())
                .Replace("{Veh}", m_Order.VehicleRegNo).Replace("{Dep}", m_Order.Department.Name)
                .Replace("{Date}", time.ToShortDateString()).Replace("{Time}", time.ToShortTimeString())
                .Replace("{Client}", m_Order.Client.Name).Replace("{Seller}", m_Order.Supplier.Name)
                .Replace("{Prod}", orderLine == null ? string.Join(", ", m_Order.Lines.Where(l => !l.IsDeleted).Select(l => l.Product.Name)) : orderLine.Product.Name)
                .Replace("{First}", orderLine == null ? string.Empty : orderLine.S1_Weight.ToString("0.##"))
                .Replace("{Second}", orderLine == null ? string.Empty : orderLine.S2_Weight.ToString("0.##"))
                .Replace("{Net}", (orderLine == null ? m_Order.Lines.TotalNet() : orderLine.NetWeight).ToString("0.##"))
                .Replace("{Amount}", (orderLine == null ? m_Order.Lines.TotalOrder() : orderLine.BaseAmount).ToString("0.00"));
        }

        /// <summary>Prints the text on that printer (the default one when none is named).</summary>
        internal static void PrintText(string text, string printerName, short copies)
        {
            string[] lines = text.Replace("\r", string.Empty).TrimEnd('\n').Split('\n');
            int next = 0;
            using (Font font = new Font(FontFamily.GenericMonospace, 9))
            using (PrintDocument document = new PrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName))
                    document.PrinterSettings.PrinterName = printerName;
                document.PrinterSettings.Copies = copies;
                document.BeginPrint += delegate { next = 0; };
                document.PrintPage += (sender, e) =>
                {
                    for (float y = e.MarginBounds.Top; next < lines.Length && y + font.Height <= e.MarginBounds.Bottom; y += font.Height)
                        e.Graphics.DrawString(lines[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                    e.HasMorePages = next < lines.Length;
                };
                document.Print();
            }
        }
    }
}
