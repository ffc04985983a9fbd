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
        /// <summary>
        /// Lists the products of the current company with their inventory amounts and costs, each
        /// edited in the products' record form.
        /// </summary>
        public InventoryDefinition()
        {
            Text = "Inventory";
            SelectorControl products = new SelectorControl(Editors.Products) { Dock = DockStyle.Fill, ParentObject = BOLibrary.CurrentCompany };
            Controls.Add(products);
            products.RefreshFindObjects();
        }
    }

    /// <summary>
    /// Runs SQL typed by an administrator.
    /// </summary>
    public class SqlQueryAnalyzer : Content
    {
        private readonly TextBox m_Query = new TextBox { Name = "txtQuery", Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Top, Height = 120 };
        private readonly DataGridView m_Rows = new DataGridView { Name = "grdRows", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Label m_Message = new Label { Name = "lblMessage", Dock = DockStyle.Bottom, Height = 40 };

        public SqlQueryAnalyzer()
        {
            Text = "SQL query analyzer";
            ToolStrip tools = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            tools.Items.Add(new ToolStripButton("Execute", null, delegate { Execute(); }) { Name = "tsbExecute" });
            Controls.Add(m_Rows);
            Controls.Add(m_Message);
            Controls.Add(m_Query);
            Controls.Add(tools);
        }

        /// <summary>
        /// Runs the typed statement on the current connection and shows the rows it gives, or the
        /// count of rows it affected, or the server's error.
        /// </summary>
        private void Execute()
        {
            m_Rows.DataSource = null;
            try
            {
                using (System.Data.SqlClient.SqlConnection connection = DBAccess.OpenConnection())
                using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(m_Query.Text, connection))
                using (System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
                {
                    if (reader.FieldCount == 0)
                    {
                        reader.Close();
                        m_Message.Text = reader.RecordsAffected + " row(s) affected";
                        return;
                    }
                    System.Data.DataTable rows = new System.Data.DataTable();
                    rows.Load(reader);
                    m_Rows.DataSource = rows;
                    m_Message.Text = rows.Rows.Count + " row(s)";
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                m_Message.Text = ex.Message;
            }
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
