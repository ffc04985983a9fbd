using System;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Prints an order (receipt, label, invoice) from a text template on a local printer.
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
            throw new NotImplementedException();
        }

        /// <summary>
        /// The text that PrintOrder would print.
        /// </summary>
        public string PrintPreviewOrder(string templatePath, string printerName)
        {
            throw new NotImplementedException();
        }
    }
}
