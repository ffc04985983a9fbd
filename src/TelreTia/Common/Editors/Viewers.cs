using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Report;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Settings;
using TelreTia.Common.UIControls;
using Weighing_System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// Renders an order's ticket from a report template, then prints, e-mails or previews it.
    /// </summary>
    public class OrderTicketViewer : Content
    {
        /// <summary>The program's folder, which holds the templates that ship with it.</summary>
        internal static readonly string Folder = Path.GetDirectoryName(typeof(OrderTicketViewer).Assembly.Location);

        private readonly TextBox m_Text = NewText();

        public OrderTicketViewer()
        {
            Name = "OrderTicketViewer";
            Copies = 1;
            Controls.Add(m_Text);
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

        /// <summary>
        /// Shown, the viewer renders the ticket; unless it is a preview (Shift held) it prints it
        /// and mails it as asked.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible || m_Text.Text.Length > 0)
                return;
            StiReport report = Render(Template(TicketTemplatePath, IsMediaReport), Registered, "@WeighingID", Order.ID, "@Media", IsMediaReport);
            m_Text.Text = RenderedText(report);
            if (MustPrint && !ShiftPressed)
                Print(report, Printer, Copies);
            if (MustSendEmails && !ShiftPressed)
                EDLibrary.SendEmailsWithAttchamentFile(Order, new AppSetting { Value = Template(TicketTemplatePath, IsMediaReport) }, string.Empty, IsMediaReport);
        }

        /// <summary>
        /// The report of a template over the rows of OrdersDetails for those parameters (name, value pairs).
        /// </summary>
        internal static StiReport Render(string template, bool registered, params object[] parameters)
        {
            DataSet data = new DataSet("DataSource1");
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlDataAdapter adapter = new SqlDataAdapter("OrdersDetails", connection))
            {
                adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < parameters.Length; i += 2)
                    adapter.SelectCommand.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                adapter.Fill(data);
            }
            StiReport report = new StiReport();
            report.Load(Template(template));
            report.RegData(data);
            report.Compile();
            report["WeightsFormat"] = "###,###,##0." + new string('0', EDLibrary.DefaultUnitDecimals);
            report["CurrencyFormat"] = "###,###,##0." + new string('0', EDLibrary.DefaultCurrencyDecimals);
            report["CustomDateFormat"] = EDLibrary.CustomDateFormat;
            report["Unregistered"] = registered ? string.Empty : "UNREGISTERED COPY";
            report.Render(false);
            return report;
        }

        /// <summary>The template; the ticket (or media ticket) that ships with the program when none is given.</summary>
        internal static string Template(string template, bool media = false)
        {
            return string.IsNullOrEmpty(template) ? Path.Combine(Folder, "Recipts", media ? "Media.mrt" : "Ticket.mrt") : template;
        }

        internal static string RenderedText(StiReport report)
        {
            using (MemoryStream text = new MemoryStream())
            {
                report.ExportDocument(StiExportFormat.Text, text);
                return Encoding.UTF8.GetString(text.ToArray());
            }
        }

        /// <summary>Prints on that printer (the default one when none is named).</summary>
        internal static void Print(StiReport report, string printer, short copies)
        {
            PrinterSettings settings = new PrinterSettings { Copies = copies };
            if (!string.IsNullOrEmpty(printer))
                settings.PrinterName = printer;
            report.Print(false, settings);
        }

        internal static TextBox NewText()
        {
            return new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9) };
        }
    }

    /// <summary>
    /// Shows an order's media ticket (or a given text) and prints it. Its Name is "OrderMediaViewer".
    /// </summary>
    public class OrderMediaViewer : Content
    {
        private readonly TextBox m_Text = OrderTicketViewer.NewText();

        public OrderMediaViewer()
        {
            Name = "OrderMediaViewer";
            Text = "Media";
            Controls.Add(m_Text);
        }

        public Order Order { get; set; }

        public string MediaTicketTemplatePath { get; set; }

        public string TextToDisplay
        {
            get { return m_Text.Text; }
            set { m_Text.Text = value; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && m_Text.Text.Length == 0)
                m_Text.Text = OrderTicketViewer.RenderedText(OrderTicketViewer.Render(OrderTicketViewer.Template(MediaTicketTemplatePath, true), true, "@WeighingID", Order.ID, "@Media", true));
        }

        /// <summary>Prints what the viewer shows on the department's media printer, MediaCopies times.</summary>
        public void PrintMedia(object sender, EventArgs e)
        {
            Department department = Order == null ? BOLibrary.CurrentDepartment : Order.Department;
            OrderPrint.PrintText(m_Text.Text, DBAccess.GetAppSetting("MediaPrinterName", string.Empty, null, department, null).Value,
                Convert.ToInt16(DBAccess.GetAppSetting("MediaCopies", 1, null, department, null).Value));
        }
    }

    /// <summary>
    /// The reports window: the report templates that ship with the program (Reports\*.mrt),
    /// rendered over the current department's tickets of a date range to the screen, a PDF file or
    /// the printer.
    /// </summary>
    public class ReportsViewer : Content
    {
        private readonly ListBox m_Reports = new ListBox { Name = "lstReports", Dock = DockStyle.Left, Width = 250 };
        private readonly DateTimePicker m_From = new DateTimePicker { Name = "dtpFrom", Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_To = new DateTimePicker { Name = "dtpTo", Format = DateTimePickerFormat.Short };
        private readonly TextBox m_File = new TextBox { Name = "txtFile", Width = 400 };
        private readonly TextBox m_Text = OrderTicketViewer.NewText();

        public ReportsViewer()
        {
            Text = "Reports";
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.AddRange(new Control[] { m_From, m_To, Button("Show", delegate { m_Text.Text = OrderTicketViewer.RenderedText(Render()); }), m_File,
                Button("PDF", delegate { Render().ExportDocument(StiExportFormat.Pdf, m_File.Text); }),
                Button("Print", delegate { OrderTicketViewer.Print(Render(), SetLibrary.GetAppSetting(AppSettingsItems.PrinterName).Value, 1); }) });
            Controls.Add(m_Text);
            Controls.Add(m_Reports);
            Controls.Add(bar);
            m_Reports.SelectedIndexChanged += delegate { m_File.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), m_Reports.Text + ".pdf"); };
            foreach (string file in Directory.GetFiles(Path.Combine(OrderTicketViewer.Folder, "Reports"), "*.mrt"))
                m_Reports.Items.Add(Path.GetFileNameWithoutExtension(file));
            m_Reports.SelectedIndex = m_Reports.Items.Count > 0 ? 0 : -1;
        }

        private StiReport Render()
        {
            return OrderTicketViewer.Render(Path.Combine(OrderTicketViewer.Folder, "Reports", m_Reports.Text + ".mrt"), ManagerLibrary.LicenseManagerEx.Purchased > 0,
                "@StartDate", m_From.Value.Date, "@EndDate", m_To.Value.Date.AddDays(1), "@DepartmentID", BOLibrary.CurrentDepartment.ID.ToString());
        }

        private static Button Button(string text, EventHandler click)
        {
            Button button = new Button { Name = "btn" + text, Text = text, AutoSize = true };
            button.Click += click;
            return button;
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
    /// A message window (named by MainForm.TicketStatusAndPrint's using alias only).
    /// </summary>
    public class Message : Form
    {
    }

    /// <summary>
    /// The entry of a product's real quantities (named by MainForm.TicketStatusAndPrint's using alias only).
    /// </summary>
    public class ProductRealEntry : Form
    {
    }
}
