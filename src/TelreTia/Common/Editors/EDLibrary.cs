using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Stimulsoft.Report;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.UIControls;
using Weighing_System;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// State and services shared by the editors.
    /// </summary>
    public static class EDLibrary
    {
        private static readonly EditedOrdersCollection m_EditedOrders = new EditedOrdersCollection();

        public static TelreTiaApplications CurrentApplication { get; set; }

        public static User CurrentUser { get; set; }

        public static SplashScreen SplashScreen { get; set; }

        public static DockManager MainDockManager { get; set; }

        /// <summary>
        /// The orders open in order editors.
        /// </summary>
        public static EditedOrdersCollection EditedOrdersCollections
        {
            get { return m_EditedOrders; }
        }

        /// <summary>
        /// The export of finished weighings to the external orders.
        /// </summary>
        public static RemoteOrder CurrentRemoteOrder { get; set; } = new RemoteOrder();

        public static string CustomDateFormat { get; set; }

        public static int DefaultCurrencyDecimals { get; set; }

        public static int DefaultUnitDecimals { get; set; }

        public static int WeighingsWarnLevel { get; set; }

        public static bool DeviceManagerUseCamera { get; set; }

        public static bool DMPrintActivated { get; set; }

        public static bool InvoicePrinterActivated { get; set; }

        public static bool LabelPrinterActivated { get; set; }

        public static bool LicenseOnHold { get; set; }

        public static bool PrintFDLEReport { get; set; }

        public static bool PublicWeighing { get; set; }

        public static bool SendMediaByEmail { get; set; }

        public static bool SendReceiptByEmail { get; set; }

        public static bool ShippingNotesPrinterActivated { get; set; }

        public static bool SingleWeighingInterface { get; set; }

        public static bool TelretiaSyncEnabled { get; set; }

        public static bool UseInventory { get; set; }

        /// <summary>
        /// The current user's permission on an editor; an administrator's is full control, and on the
        /// main menu, which has nothing to delete, read and write.
        /// </summary>
        public static Permissions GetPermission(Editors editor)
        {
            if (CurrentUser == null)
                return Permissions.NoAccess;
            Profile profile = CurrentUser.Profile;
            if (profile.IsAdministrator)
                return editor == Editors.MainMenu ? Permissions.ReadWrite : Permissions.FullControl;

            DataTable rows = ReadTable("SELECT Permission FROM ProfilePermissions WHERE ProfileID = @ProfileID AND Editor = @Editor AND Permission IS NOT NULL AND RecordDeleted = 0",
                "@ProfileID", profile.ID, "@Editor", (int)editor);
            return rows.Rows.Count == 0 ? Permissions.NoAccess : (Permissions)Convert.ToInt32(rows.Rows[0][0]);
        }

        /// <summary>
        /// The rows a query gives; the parameters come as name, value pairs.
        /// </summary>
        internal static DataTable ReadTable(string sql, params object[] parameters)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                    adapter.SelectCommand.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Mails the error report to the address of the AppSetting ErrorReportEmail through the SMTP
        /// server of ErrorReportSmtpServer and ErrorReportSmtpPort. The mail is sent in the
        /// background, so a mail server that does not answer holds up nothing.
        /// </summary>
        public static void SendUnhandledExceptionByEmail(string subject, object exception)
        {
            string server = DBAccess.GetAppSetting("ErrorReportSmtpServer", "127.0.0.1", null, null, null).Value;
            int port = Convert.ToInt32(DBAccess.GetAppSetting("ErrorReportSmtpPort", 25, null, null, null).Value);
            string address = DBAccess.GetAppSetting("ErrorReportEmail", "support@localhost", null, null, null).Value;

            MailMessage message = new MailMessage(address, address, subject,
                "Computer: " + Environment.MachineName + "\r\n" +
                "User: " + (CurrentUser == null ? string.Empty : CurrentUser.Name) + "\r\n" +
                "Application: " + CurrentApplication + "\r\n\r\n" +
                Convert.ToString(exception));
            SmtpClient client = new SmtpClient(server, port);
            client.SendCompleted += delegate
            {
                message.Dispose();
                client.Dispose();
            };
            client.SendAsync(message, null);
        }

        /// <summary>
        /// Mails the order's ticket, rendered from the template of that setting (a report template,
        /// .mrt, as a PDF file; any other as text), with the text as body, to the client's e-mail
        /// address. A mail that can't be sent is reported with the message of the daily ticket e-mail.
        /// With media, the report's rows are the order's pictures.
        /// </summary>
        public static void SendEmailsWithAttchamentFile(Order order, AppSetting ticketTemplate, string text, bool media = false)
        {
            MemoryStream file = new MemoryStream();
            string name = "Ticket " + order.DepRunningNo;
            string type = ".pdf";
            if (ticketTemplate.Value.EndsWith("mrt"))
                OrderTicketViewer.Render(ticketTemplate.Value, ManagerLibrary.LicenseManagerEx.Purchased > 0, "@WeighingID", order.ID, "@Media", media).ExportDocument(StiExportFormat.Pdf, file);
            else
            {
                byte[] bytes = Encoding.UTF8.GetBytes(new OrderPrint(order).PrintPreviewOrder(ticketTemplate.Value, null));
                file.Write(bytes, 0, bytes.Length);
                type = ".txt";
            }
            file.Position = 0;
            try
            {
                Mail(order.Department, order.Client.Email, name, text, new Attachment(file, name + type));
            }
            catch
            {
                MessageBox.Show("Ticket file was created but the email submission failed. Please make sure that you have an internet connection and verify that your email settings are correct.");
            }
        }

        /// <summary>
        /// Sends the order's receipt by SMS to the client's phone (Tel1): the text, or else the
        /// department's SMSTemplate filled for the order. The SMS gateway is reached by e-mail, at
        /// phone@SMSGateway (the department's setting).
        /// </summary>
        public static void SendSMS(Order order, string text)
        {
            string phone = Regex.Replace(order.Client.Tel1, @"[^0-9+]", string.Empty);
            if (phone == string.Empty)
                return;
            if (text == string.Empty)
                text = new OrderPrint(order).FillLine(DBAccess.GetAppSetting("SMSTemplate", "Ticket {Nr} {Veh} {Date} {Time} net {Net}", null, order.Department, null).Value, null);
            try
            {
                Mail(order.Department, phone + "@" + DBAccess.GetAppSetting("SMSGateway", string.Empty, null, order.Department, null).Value, "SMS", text, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends a mail from the department's MailFrom address (its own by default) through the SMTP
        /// server of its ExchangeServer, ExchangePort, ExchangeUser, ExchangePassword and UseSSL settings.
        /// </summary>
        private static void Mail(Department department, string to, string subject, string body, Attachment attachment)
        {
            string user = DBAccess.GetAppSetting("ExchangeUser", string.Empty, null, department, null).Value;
            using (MailMessage message = new MailMessage { From = new MailAddress(DBAccess.GetAppSetting("MailFrom", department.Email, null, department, null).Value), Subject = subject, Body = body })
            using (SmtpClient client = new SmtpClient(DBAccess.GetAppSetting("ExchangeServer", string.Empty, null, department, null).Value,
                Convert.ToInt32(DBAccess.GetAppSetting("ExchangePort", 587, null, department, null).Value)))
            {
                if (to != string.Empty)
                    message.To.Add(to);
                if (attachment != null)
                    message.Attachments.Add(attachment);
                if (user != string.Empty)
                    client.Credentials = new NetworkCredential(user, DBAccess.GetAppSetting("ExchangePassword", string.Empty, null, department, null).Value);
                client.EnableSsl = Convert.ToBoolean(DBAccess.GetAppSetting("UseSSL", false, null, department, null).Value);
                client.Send(message);
            }
        }

        /// <summary>
        /// The newer version offered at the update address (which answers with the latest version it
        /// holds), or an empty string when it is not newer than version.
        /// </summary>
        public static string UpdateAvailable(string url, string version)
        {
            using (WebClient client = new WebClient())
            {
                string latest = client.DownloadString(url).Trim();
                return latest.Length > 0 && new Version(latest) > new Version(version) ? latest : string.Empty;
            }
        }

        /// <summary>
        /// Replaces the updater program beside this one with the one the update address holds, if it
        /// holds one.
        /// </summary>
        public static void UpdateUpdater(string url)
        {
            byte[] updater;
            try
            {
                using (WebClient client = new WebClient())
                    updater = client.DownloadData(url + "/TelreTia.Common.Updater.exe");
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
            {
                return;
            }
            File.WriteAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TelreTia.Common.Updater.exe"), updater);
        }
    }
}
