using System;
using System.Drawing;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Renders an order's ticket from a report template, then prints, e-mails or previews it.
    /// </summary>
    public class OrderTicketViewer : Content
    {
        public OrderTicketViewer()
        {
            throw new NotImplementedException();
        }

        public bool Registered { get; set; }

        public Order Order { get; set; }

        public string Printer { get; set; }

        public bool ShiftPressed { get; set; }

        public bool MustSendEmails { get; set; }

        public bool MustPrint { get; set; }

        public bool IsMediaReport { get; set; }

        public string TicketTemplatePath { get; set; }

        public short Copies { get; set; }
    }

    /// <summary>
    /// Shows an order's media ticket (or a given text) and prints it. Its Name is "OrderMediaViewer".
    /// </summary>
    public class OrderMediaViewer : Content
    {
        public OrderMediaViewer()
        {
            throw new NotImplementedException();
        }

        public Order Order { get; set; }

        public string MediaTicketTemplatePath { get; set; }

        public string TextToDisplay { get; set; }

        public void PrintMedia(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The reports window.
    /// </summary>
    public class ReportsViewer : Content
    {
        public ReportsViewer()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Shows a help page.
    /// </summary>
    public class Browser : Content
    {
        /// <summary>
        /// The topic's page at the help address of the settings (HelpURL), the address as its title.
        /// </summary>
        public Browser(Icon icon, string topic, string page)
        {
            Icon = icon;
            Text = Weighing_System.Properties.Settings.Default.HelpURL.TrimEnd('/') + "/" + topic + "/" + page;
            TabText = topic;
            WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(browser);
            browser.Navigate(Text);
        }
    }

    /// <summary>
    /// The advanced inventory window.
    /// </summary>
    public class InventoryDefinition : Content
    {
        public InventoryDefinition()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Runs SQL typed by an administrator.
    /// </summary>
    public class SqlQueryAnalyzer : Content
    {
        public SqlQueryAnalyzer()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A message window (named by MainForm.3's using alias only).
    /// </summary>
    public class Message : Form
    {
    }

    /// <summary>
    /// The entry of a product's real quantities (named by MainForm.3's using alias only).
    /// </summary>
    public class ProductRealEntry : Form
    {
    }
}
