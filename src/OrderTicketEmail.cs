/*
 * Queries weighing orders recorded since a start time and renders them into PDF tickets with a
 * report template. Each PDF is mailed to the current department's own address over SMTP. SendEmail
 * runs the query into m_DataSet, then dispatches on the department's grouping type to
 * SendGroupEmail, which sends rows in batches of MaxTicketsPerEmail, or to SendGroupEmailBy, which
 * batches blank-valued rows and then sends one email per distinct group value. Both copy the rows
 * of the current email into m_DataSetProcess. CreatePdfAndEmail binds that set to the report,
 * exports it to the DailyEmailTickets folder and attaches the file to the message that
 * CreateMailMessage builds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using DBEngine = TelreTia.Common.DBEngine;
using BusinessObjects = TelreTia.Common.BusinessObjects;


using TelreTia.Common.Editors;

using Stimulsoft.Report;


namespace Weighing_System
{
    /// <summary>
    /// Holds one report, one message and one SMTP client, reused for every email of a run; dispose
    /// it to release them.
    /// </summary>
    class OrderTicketEmail : IDisposable
    {
        #region API Declare Function
        [DllImport("Kernel32", EntryPoint = "CloseHandle")]
        private static extern bool CloseHandle(IntPtr handle);
        #endregion


        #region Class members
        private IntPtr handle;
        private bool disposed = false;
        private SmtpClient m_SmtpClient = null;
        /// <summary>
        /// Full result of the OrdersDetails query; SendGroupEmail and SendGroupEmailBy add image
        /// and project columns to its tables before reading rows.
        /// </summary>
        private DataSet m_DataSet = null;
        /// <summary>
        /// Rows of the email being built. It gets a structure clone of the source table and is
        /// emptied after each CreatePdfAndEmail, so it holds one email's tickets at a time.
        /// </summary>
        private DataSet m_DataSetProcess = null;
        private StiReport report = null;
        /// <summary>
        /// One message object reused for every email; CreateMailMessage resets its parts, and
        /// attachments are disposed after each send.
        /// </summary>
        private MailMessage m_MailMessage = null;
        /// <summary>
        /// Time stamp taken once per PDF, so the exported file name and the attachment path built
        /// from it match even if the clock moves to the next minute between the two.
        /// </summary>
        private DateTime m_DateTime;
        private DateTime m_LastDateEmail;
        /// <summary>
        /// Department captured at construction. Sender, recipient and SMTP server settings are read
        /// for it, while the grouping type, SSL setting and DepartmentID criterion read
        /// BOLibrary.CurrentDepartment at call time.
        /// </summary>
        private BusinessObjects.Department m_Departament = null;
        private int m_MaxTicketsPerEmail = 100;
        private string m_TicketTemplatePath = string.Empty;
        private bool m_Registered = true;
        /// <summary>
        /// Setting object kept so CreatePdfAndEmail can overwrite its value with the send time
        /// after each successful send.
        /// </summary>
        private BusinessObjects.AppSetting m_LastDateSent = null;
        #endregion

        #region Class constructor, destructor

        /// <summary>
        /// Reads the template path and the last-sent setting once, so later changes to those
        /// settings are not seen by this instance. LastDateEmail starts as DateTime's default
        /// value; callers set it before SendEmail to choose where the query starts.
        /// </summary>
        public OrderTicketEmail()
        {
            m_DataSet = new DataSet();
            m_DataSetProcess = new DataSet();
            m_SmtpClient = new SmtpClient();
            report = new StiReport();
            m_MailMessage = new MailMessage();
            m_DateTime = new DateTime();
            m_MaxTicketsPerEmail = 100;

            m_Registered = true;
            m_Departament = BusinessObjects.BOLibrary.CurrentDepartment;
            m_LastDateEmail = new DateTime();

            m_LastDateSent = BusinessObjects.DBAccess.GetAppSetting("LastDateSent", "1/01/2000 12:08:26 PM", null, BusinessObjects.BOLibrary.CurrentDepartment, null);
            m_TicketTemplatePath = BusinessObjects.DBAccess.GetAppSetting("TicketTemplate", string.Empty, null, BusinessObjects.BOLibrary.CurrentDepartment, null).Value;
        }
        #endregion

        #region Class Methods
        #region Get Source

        /// <summary>
        /// Runs the OrdersDetails stored procedure. A null argument leaves that filter as DBNull.
        /// On an SqlException it shows the error and returns an empty data set, so nothing is sent.
        /// </summary>
        private DataSet GetSource(DateTime? StartDate, DateTime? EndDate, string CompanyID, string DepartmentID, string ClientID, string SupplierID, string HaulierID, string ClientGroupID, string VehicleID, string VehicleGroupID, string ProjectClientID, string ProjectSupplierID, string ProductID, string ProductGroupID, string FromPlaceID, string ToPlaceID, string StorageID, string UserID, string CardNo, string Direction, string TareUsed, string Manual, string RouteID, string ExportedID, int? WeighingID, string DepRunningNo)
        {
            // Filled with one table per result set the procedure returns.
            DataSet ds = new DataSet();
            try
            {
                // Fill opens the closed connection itself and closes it again afterwards, so no
                // explicit Open is needed.
                SqlConnection cn = new SqlConnection(BusinessObjects.DBAccess.ConnectionString);
                SqlDataAdapter da1 = new SqlDataAdapter("OrdersDetails", cn);
                da1.SelectCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter pStartDate = new SqlParameter("@StartDate", SqlDbType.DateTime, 8);
                pStartDate.Value = StartDate;
                da1.SelectCommand.Parameters.Add(pStartDate);

                SqlParameter pEndDate = new SqlParameter("@EndDate", SqlDbType.DateTime, 8);
                pEndDate.Value = EndDate;
                da1.SelectCommand.Parameters.Add(pEndDate);

                SqlParameter pCompanyID = new SqlParameter("@CompanyID", SqlDbType.NVarChar, 1000);
                pCompanyID.Value = CompanyID;
                da1.SelectCommand.Parameters.Add(pCompanyID);

                SqlParameter pDepartmentID = new SqlParameter("@DepartmentID", SqlDbType.NVarChar, 1000);
                pDepartmentID.Value = DepartmentID;
                da1.SelectCommand.Parameters.Add(pDepartmentID);

                SqlParameter pClientID = new SqlParameter("@ClientID", SqlDbType.NVarChar, 1000);
                pClientID.Value = ClientID;
                da1.SelectCommand.Parameters.Add(pClientID);

                SqlParameter pSupplierID = new SqlParameter("@SupplierID", SqlDbType.NVarChar, 1000);
                pSupplierID.Value = SupplierID;
                da1.SelectCommand.Parameters.Add(pSupplierID);

                SqlParameter pHaulierID = new SqlParameter("@HaulierID", SqlDbType.NVarChar, 1000);
                pHaulierID.Value = HaulierID;
                da1.SelectCommand.Parameters.Add(pHaulierID);

                SqlParameter pClientGroupID = new SqlParameter("@ClientGroupID", SqlDbType.NVarChar, 1000);
                pClientGroupID.Value = ClientGroupID;
                da1.SelectCommand.Parameters.Add(pClientGroupID);

                SqlParameter pVehicleID = new SqlParameter("@VehicleID", SqlDbType.NVarChar, 1000);
                pVehicleID.Value = VehicleID;
                da1.SelectCommand.Parameters.Add(pVehicleID);

                SqlParameter pVehicleGroupID = new SqlParameter("@VehicleGroupID", SqlDbType.NVarChar, 1000);
                pVehicleGroupID.Value = VehicleGroupID;
                da1.SelectCommand.Parameters.Add(pVehicleGroupID);

                SqlParameter pProjectClientID = new SqlParameter("@ProjectClientID", SqlDbType.NVarChar, 1000);
                pProjectClientID.Value = ProjectClientID;
                da1.SelectCommand.Parameters.Add(pProjectClientID);

                SqlParameter pProjectSupplierID = new SqlParameter("@ProjectSupplierID", SqlDbType.NVarChar, 1000);
                pProjectSupplierID.Value = ProjectSupplierID;
                da1.SelectCommand.Parameters.Add(pProjectSupplierID);

                SqlParameter pProductID = new SqlParameter("@ProductID", SqlDbType.NVarChar, 1000);
                pProductID.Value = ProductID;
                da1.SelectCommand.Parameters.Add(pProductID);

                SqlParameter pProductGroupID = new SqlParameter("@ProductGroupID", SqlDbType.NVarChar, 1000);
                pProductGroupID.Value = ProductGroupID;
                da1.SelectCommand.Parameters.Add(pProductGroupID);

                SqlParameter pFromPlaceID = new SqlParameter("@FromPlaceID", SqlDbType.NVarChar, 1000);
                pFromPlaceID.Value = FromPlaceID;
                da1.SelectCommand.Parameters.Add(pFromPlaceID);

                SqlParameter pToPlaceID = new SqlParameter("@ToPlaceID", SqlDbType.NVarChar, 1000);
                pToPlaceID.Value = ToPlaceID;
                da1.SelectCommand.Parameters.Add(pToPlaceID);

                SqlParameter pStorageID = new SqlParameter("@StorageID", SqlDbType.NVarChar, 1000);
                pStorageID.Value = StorageID;
                da1.SelectCommand.Parameters.Add(pStorageID);

                SqlParameter pUserID = new SqlParameter("@UserID", SqlDbType.NVarChar, 1000);
                pUserID.Value = UserID;
                da1.SelectCommand.Parameters.Add(pUserID);

                SqlParameter pCardNo = new SqlParameter("@CardNo", SqlDbType.NVarChar, 1000);
                pCardNo.Value = CardNo;
                da1.SelectCommand.Parameters.Add(pCardNo);

                SqlParameter pDirection = new SqlParameter("@Direction", SqlDbType.NVarChar, 1000);
                pDirection.Value = Direction;
                da1.SelectCommand.Parameters.Add(pDirection);

                SqlParameter pTareUsed = new SqlParameter("@TareUsed", SqlDbType.NVarChar, 1000);
                pTareUsed.Value = TareUsed;
                da1.SelectCommand.Parameters.Add(pTareUsed);

                SqlParameter pManual = new SqlParameter("@Manual", SqlDbType.NVarChar, 1000);
                pManual.Value = Manual;
                da1.SelectCommand.Parameters.Add(pManual);

                SqlParameter pRouteID = new SqlParameter("@RouteID", SqlDbType.NVarChar, 1000);
                pRouteID.Value = RouteID;
                da1.SelectCommand.Parameters.Add(pRouteID);

                SqlParameter pExportedID = new SqlParameter("@ExportedID", SqlDbType.NVarChar, 1000);
                pExportedID.Value = ExportedID;
                da1.SelectCommand.Parameters.Add(pExportedID);

                SqlParameter pWeighingID = new SqlParameter("@WeighingID", SqlDbType.Int);
                pWeighingID.Value = WeighingID;
                da1.SelectCommand.Parameters.Add(pWeighingID);

                SqlParameter pDepRunningNo = new SqlParameter("@DepRunningNo", SqlDbType.NVarChar, 1000);
                pDepRunningNo.Value = DepRunningNo;
                da1.SelectCommand.Parameters.Add(pDepRunningNo);


                da1.Fill(ds);
                return ds;
            }
            catch (SqlException exc)
            {
                // Only SqlException is caught; other failures, such as an ArgumentException from a
                // malformed connection string, propagate to the caller.
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK);
                return new DataSet();
            }
        }
        #endregion

        #region Create MailMessage

        /// <summary>
        /// Fills the reused message from the rows of the batch now in m_DataSetProcess.
        /// Attachments, recipients, subject and body are reset first, so nothing from the previous
        /// email carries over.
        /// </summary>
        private void CreateMailMessage()
        {
            // MailFrom falls back to the department's own email, so with no setting the message is
            // sent from and to the same address.
            string name = BusinessObjects.DBAccess.GetAppSetting("MailFrom", m_Departament.Email, null, m_Departament, null).Value;
            string emailAddress = m_Departament.Email;
            
            //login info
            m_MailMessage.Attachments.Clear();
            m_MailMessage.Subject = string.Empty;
            // MailAddress throws when the setting is empty or not a valid address, and since
            // CreatePdfAndEmail calls this outside its try block, that exception leaves it before
            // any send.
            m_MailMessage.From = new MailAddress(name);
            m_MailMessage.To.Clear();
            m_MailMessage.To.Add(new MailAddress(emailAddress));
            m_MailMessage.Body = string.Empty;

            //notifications options
            m_MailMessage.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess;
            m_MailMessage.Headers.Set("Disposition-Notification-To", "<notify@mail.example>");

            m_MailMessage.IsBodyHtml = true;

            // Each row appends one paragraph to the body while the subject is overwritten each
            // time, so the subject shows the last row's values. In a per-value group email every
            // row shares the group value, so the subject names that group. An empty batch leaves
            // subject and body empty.
            foreach (DataRow drow in m_DataSetProcess.Tables[0].Rows)
            {
                // Read per row from the current department; a type matching no case adds nothing
                // to the message.
                switch (BusinessObjects.BOLibrary.CurrentDepartment.GroupEmailType)
                {
                    case BusinessObjects.GroupEmailTypes.NoGrouping:
                        m_MailMessage.Subject = "Tickets - " + DateTime.Now.ToShortDateString();
                        m_MailMessage.Body += "<p> Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        break;
                    case BusinessObjects.GroupEmailTypes.GroupByVehicle:
                        // Blank-value rows reach this branch from the batches SendGroupEmailBy
                        // sends before its per-value emails.
                        if (drow["VehicleRegNo"].ToString() != "")
                        {
                            m_MailMessage.Subject = "Vehicle Ref No " + drow["VehicleRefNo"].ToString() + " - " + drow["VehicleRegNo"] + " - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p>" + drow["VehicleRegNo"] + " Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        }
                        else
                        {
                            m_MailMessage.Subject = "No Vehicles - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p> Ticket No. " + drow["OrderNumber"] + "</p>";
                        }
                        break;
                    case BusinessObjects.GroupEmailTypes.GroupByCustomer:
                        if (drow["ClientName"].ToString() != "")
                        {
                            m_MailMessage.Subject = "Customer Ref No " + drow["ClientRefNo"].ToString() + " - " + drow["ClientName"] + " - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p>" + drow["ClientName"] + " Ticket No. " + drow["OrderNumber"] + " - Customer Ref No. " + drow["ClientRefNo"] + "</p>";
                        }
                        else
                        {
                            m_MailMessage.Subject = "No Customer Name - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p> Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        }
                        break;
                    case BusinessObjects.GroupEmailTypes.GroupBySupplier:
                        if (drow["SupplierName"].ToString() != "")
                        {
                            m_MailMessage.Subject = "Seller Ref No " + drow["SupplierRefNo"].ToString() + " - " + drow["SupplierName"] + " - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p>" + drow["SupplierName"] + " Ticket No. " + drow["OrderNumber"] + " - Seller Ref No. " + drow["SupplierRefNo"] + "</p>";
                        }
                        else
                        {
                            m_MailMessage.Subject = "No Supplier Name - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p> Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        }
                        break;
                    case BusinessObjects.GroupEmailTypes.ProjectClient:
                        if (drow["ProjectClientName"].ToString() != "")
                        {
                            m_MailMessage.Subject = "Project Ref No " + drow["ProjectRefNo"].ToString() + " - " + drow["ProjectClientName"] + " - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p>" + drow["ProjectClientName"] + " Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        }
                        else
                        {
                            m_MailMessage.Subject = "No Projects - " + DateTime.Now.ToShortDateString();
                            m_MailMessage.Body += "<p> Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        }
                        break;
                    case BusinessObjects.GroupEmailTypes.GroupByProduct:
                        // Unlike the other grouped cases there is no blank check, so a
                        // blank-product batch gets a subject with an empty name and reference.
                        m_MailMessage.Subject = "Product Ref No " + drow["ProductRefNo"].ToString() + " - " + drow["ProductName"] + " - " + DateTime.Now.ToShortDateString();
                        m_MailMessage.Body += "<p>" + drow["ProductName"] + " Ticket No. " + drow["OrderNumber"] + " - Vehicle Ref No. " + drow["VehicleRefNo"] + "</p>";
                        break;
                }

            }
        }

        #endregion

        #region Setup Smtp

        /// <summary>
        /// Applies the department's SMTP settings to the shared client and returns 0. It returns -1
        /// without touching the client when the server, user or password setting is empty. Port
        /// defaults to 587 and SSL to off when those settings are missing. It runs before every
        /// email, so settings changed mid-run apply from the next email.
        /// </summary>
        private int SetupSmtp()
        {
            //smtp info
            string exchangeServer = BusinessObjects.DBAccess.GetAppSetting("ExchangeServer", string.Empty, null, m_Departament, null).Value;
            string user = BusinessObjects.DBAccess.GetAppSetting("ExchangeUser", string.Empty, null, m_Departament, null).Value;
            string password = BusinessObjects.DBAccess.GetAppSetting("ExchangePassword", string.Empty, null, m_Departament, null).Value;
  
            if (exchangeServer == string.Empty)
                return -1;

            if (user == string.Empty)
                return -1;

            if (password == string.Empty)
                return -1;

            //smtp info
            m_SmtpClient.Port = Convert.ToInt32(BusinessObjects.DBAccess.GetAppSetting("ExchangePort", 587, null, m_Departament, null).Value);
            m_SmtpClient.Host = exchangeServer;
            m_SmtpClient.UseDefaultCredentials = false;
            m_SmtpClient.Credentials = new NetworkCredential(user, password);

            //ssl
            if (Convert.ToBoolean(BusinessObjects.DBAccess.GetAppSetting("UseSSL", false, null, BusinessObjects.BOLibrary.CurrentDepartment, null).Value))
                m_SmtpClient.EnableSsl = true;
            else
                m_SmtpClient.EnableSsl = false;

            return 0;
        }
        #endregion

        #region Create Pdf And Email

        /// <summary>
        /// Builds and sends one email from the rows now in m_DataSetProcess; name and index only
        /// shape the PDF file name. When SetupSmtp returns -1 nothing is done, not even the PDF,
        /// and the caller then clears the batch, so those rows get no email in this run. The report
        /// is reloaded from the template each time, so no data or variables carry over from the
        /// previous email.
        /// </summary>
        private void CreatePdfAndEmail(string name, int index)
        {
            int ret = SetupSmtp();

            if (ret == 0)
            {
                // Relative path, so the folder is created under the process's current working
                // directory.
                if (!Directory.Exists("DailyEmailTickets"))
                    Directory.CreateDirectory("DailyEmailTickets");
                // Set before RegData, which registers the data set under its DataSetName.
                m_DataSetProcess.DataSetName = "DataSource1";
                report.Load(m_TicketTemplatePath);
                // Clears the data connections stored in the template, so the report reads only the
                // registered data set.
                report.Dictionary.Databases.Clear();

                report.RegData(m_DataSetProcess);
                // Variables are set on the compiled report, so Compile must come before the
                // assignments below.
                report.Compile();

                try
                {
                    // With DefaultUnitDecimals of 2 this gives ###,###,##0.00, so 1234.5 prints as
                    // 1,234.50. A failure here only shows a warning and rendering goes on.
                    report["WeightsFormat"] = "###,###,##0." + new string('0', EDLibrary.DefaultUnitDecimals);
                    report["CurrencyFormat"] = "###,###,##0." + new string('0', EDLibrary.DefaultCurrencyDecimals);
                    report["CustomDateFormat"] = EDLibrary.CustomDateFormat; 
                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.Message, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                report.Render(false);
                m_DateTime = DateTime.Now;
                // Characters other than word characters, dots, at signs and hyphens become spaces.
                // With an empty name and index 3 the file is Tickets - , a second space, the time
                // stamp and - 3.pdf. A group filter such as ClientName= 'O''Brien' becomes
                // ClientName, three spaces, O, two spaces, Brien and a space.
                report.ExportDocument(StiExportFormat.Pdf, "DailyEmailTickets\\Tickets - " +
                        Regex.Replace(name, "[^\\w\\.@-]", " ") +
                        " " + m_DateTime.ToString("MM_dd_yyyy_HHmm") + " - " + index.ToString() + ".pdf");
                // Built after the export and before adding the attachment, because it clears the
                // attachment list and would otherwise drop the PDF.
                CreateMailMessage();
                m_MailMessage.Attachments.Add(new Attachment("DailyEmailTickets\\Tickets - " +
                    Regex.Replace(name, "[^\\w\\.@-]", " ") +
                    " " + m_DateTime.ToString("MM_dd_yyyy_HHmm") + " - " + index.ToString() + ".pdf"));
                try
                {
                    // The send time is stored only after Send returns, so a failed send leaves the
                    // last-sent setting unchanged. Any exception from Send only shows a message,
                    // and the PDF stays in the folder.
                    m_SmtpClient.Send(m_MailMessage);

                    m_LastDateSent.Value = DateTime.Now.ToString();
                    m_LastDateSent.Write();
                }
                catch
                {
                    MessageBox.Show("Ticket file was created but the email submission failed. Please make sure that you have an internet connection and verify that your email settings are correct.");
                }

                // Releases the file streams held by the attachments so the exported PDFs can be
                // deleted later, for example by the auto-delete at the start of SendEmail. The
                // disposed attachments stay in the list until the next CreateMailMessage clears
                // it.
                foreach (Attachment attachment in m_MailMessage.Attachments)
                {
                    attachment.Dispose();
                }

                // Pauses 1.2 seconds after every attempted send before the caller moves on to the
                // next batch.
                Thread.Sleep(1200);
            }

        }

        #endregion

        #region Get Folder Name

        /// <summary>
        /// Maps a media file name to its subfolder under MediaPath from fixed character positions
        /// after the prefix. For DL it takes characters 6 to 9 followed by characters 2 and 3, so
        /// DLabcdWXYZ gives WXYZab. FP and SP take the six characters after the two-letter prefix
        /// and SIG the six after its three letters. Any other prefix gives an empty string, which
        /// Path.Combine turns into MediaPath itself. A name too short for its prefix throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string GetFolderName(string fileName)
        {
            string folderName = string.Empty;

            if (fileName.StartsWith("DL"))
            {
                folderName = fileName.Substring(6, 4) + fileName.Substring(2, 2);
            }

            if (fileName.StartsWith("FP"))
            {
                folderName = fileName.Substring(2, 6);
            }

            if (fileName.StartsWith("SIG"))
            {
                folderName = fileName.Substring(3, 6);
            }

            if (fileName.StartsWith("SP"))
            {
                folderName = fileName.Substring(2, 6);
            }

            return folderName;
        }

        #endregion

        #region Dispose

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed members are disposed only when called from Dispose, because in the finalizer
        /// they may already have been finalized; the handle step runs in both cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every call after the first do nothing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    m_DataSet.Dispose();
                    m_DataSetProcess.Dispose();
                    report.Dispose();
                    m_MailMessage.Dispose();
                    m_SmtpClient.Dispose();
                }

                // If disposing is false, 
                // only the following code is executed.

                // The handle is never opened; Kernel32 is not there under Mono.
                if (handle != IntPtr.Zero)
                    CloseHandle(handle);
                handle = IntPtr.Zero;
                disposed = true;
            }
        }


        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~OrderTicketEmail()
        {
            Dispose(false);
        }
        #endregion

        #endregion

        #endregion

        #region Class properties

        public DateTime LastDateEmail
        {
            get { return m_LastDateEmail; }
            set { m_LastDateEmail = value; }
        }

        /// <summary>
        /// Batch size for SendGroupEmail and for the blank-value rows of SendGroupEmailBy;
        /// per-value group emails are never split. The row count is already 1 when first compared,
        /// so a value of zero or below never matches and all such rows go into one final email.
        /// </summary>
        public int MaxTicketsPerEmail
        {
            get { return m_MaxTicketsPerEmail; }
            set { m_MaxTicketsPerEmail = value; }
        }

        #endregion

        #region Send Email

        /// <summary>
        /// Runs one full send: optional clearing of old PDFs, one query from LastDateEmail on with
        /// every other filter null, then dispatch by the current department's grouping type.
        /// tableIndex and rowIndex start at 0 and mailIndex at 1, so the first PDF of a run ends in
        /// - 1.
        /// </summary>
        public void SendEmail()
        {
            int tableIndex = 0, rowIndex = 0, mailIndex = 1, index = 0;
            string depRefNo, s;
            // With auto-delete on, the folder holds only this run's PDFs afterwards; a file still
            // held open elsewhere makes File.Delete throw.
            if (BusinessObjects.BOLibrary.AutoDeletePdfTicketFiles)
            {
                if (Directory.Exists("DailyEmailTickets"))
                {
                    string[] deleteFiles = Directory.GetFiles("DailyEmailTickets");
                    foreach (string deleteFile in deleteFiles)
                        File.Delete(deleteFile);
                }
            }

            m_DataSet = GetSource(m_LastDateEmail, null, null, null,
                null, null, null, null, null, null, null,
                null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null);

            depRefNo = m_Departament.RefNo.ToString();
            // The query ran without a department filter, so this Select filter is what limits the
            // emails to the department. For RefNo 12 it reads DepartmentRefNo= '12'.
            s = string.Format("DepartmentRefNo= '{0}'", depRefNo);

            // A grouping type matching no case sends nothing.
            switch (BusinessObjects.BOLibrary.CurrentDepartment.GroupEmailType)
            {
                case BusinessObjects.GroupEmailTypes.NoGrouping:
                    SendGroupEmail(s, tableIndex, rowIndex, mailIndex);
                    break;
                case BusinessObjects.GroupEmailTypes.GroupByVehicle:
                    SendGroupEmailBy("VehicleRegNo", s, index, tableIndex, rowIndex, mailIndex);
                    break;
                case BusinessObjects.GroupEmailTypes.GroupByCustomer:
                    SendGroupEmailBy("ClientName", s, index, tableIndex, rowIndex, mailIndex);
                    break;
                case BusinessObjects.GroupEmailTypes.GroupBySupplier:
                    SendGroupEmailBy("SupplierName", s, index, tableIndex, rowIndex, mailIndex);
                    break;
                case BusinessObjects.GroupEmailTypes.ProjectClient:
                    SendGroupEmailBy("ProjectClientName", s, index, tableIndex, rowIndex, mailIndex);
                    break;
                case BusinessObjects.GroupEmailTypes.GroupByProduct:
                    SendGroupEmailBy("ProductName", s, index, tableIndex, rowIndex, mailIndex);
                    break;

            }
        }

        /// <summary>
        /// Sends every department row in batches of MaxTicketsPerEmail with no grouping. rowIndex
        /// keeps counting across tables, and the remainder is sent once after all tables. With 250
        /// rows and a maximum of 100, the emails hold 100, 100 and 50 tickets and get indices 1, 2
        /// and 3.
        /// </summary>
        public void SendGroupEmail(string s, int tableIndex, int rowIndex, int mailIndex)
        {
            foreach (DataTable table in m_DataSet.Tables)
            {
                // The image columns are added to the source table before Clone, so the batch table
                // has them too and ImportRow carries the loaded images across.
                DataColumn column0 = new DataColumn("FaceImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column0);

                DataColumn column1 = new DataColumn("SignatureImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column1);

                DataColumn column2 = new DataColumn("UserSignatureImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column2);

                // One clone per source table is added, but rows always go into the table at
                // tableIndex, which stays 0 here.
                m_DataSetProcess.Tables.Add(table.Clone());
                DataRow[] rows = table.Select(s);

                for (int i = 0; i < rows.Length; i++)
                {
                    // A face image is loaded only when its subfolder exists; otherwise the column
                    // stays empty.
                    if (rows[i]["OrderFaceImagePath"].ToString() != "")
                    {
                        string folder = GetFolderName(rows[i]["OrderFaceImagePath"].ToString());
                        System.IO.DirectoryInfo subDir = new System.IO.DirectoryInfo(Path.Combine(BusinessObjects.BOLibrary.MediaPath, folder));
                        if (subDir.Exists)
                            rows[i]["FaceImage"] = System.Drawing.Image.FromFile(subDir + "\\" + rows[i]["OrderFaceImagePath"]);
                    }

                    if (rows[i]["OrderSignaturePath"].ToString() != "")
                    {
                        string folder = GetFolderName(rows[i]["OrderSignaturePath"].ToString());
                        System.IO.DirectoryInfo subDir = new System.IO.DirectoryInfo(Path.Combine(BusinessObjects.BOLibrary.MediaPath, folder));
                        // Unlike the face image, a signature whose subfolder is missing is loaded
                        // directly from MediaPath.
                        if (subDir.Exists)
                            rows[i]["SignatureImage"] = System.Drawing.Image.FromFile(subDir + "\\" + rows[i]["OrderSignaturePath"]);
                        else
                            rows[i]["SignatureImage"] = System.Drawing.Image.FromFile(BusinessObjects.BOLibrary.MediaPath + "\\" + rows[i]["OrderSignaturePath"].ToString());
                    }
                    else
                    {
                        if (rows[i]["OrderSignature"].ToString() != "")
                        {
                            // Code page 1252 maps each character to one byte, turning the
                            // signature text back into image bytes for Bitmap. The text is used
                            // only when no signature path is set.
                            MemoryStream ms = new MemoryStream(System.Text.Encoding.GetEncoding(1252).GetBytes(rows[i]["OrderSignature"].ToString()));
                            System.Drawing.Bitmap imageNew = new System.Drawing.Bitmap(ms);
                            rows[i]["SignatureImage"] = imageNew;
                        }
                    }

                    // DataColumnCollection falls back to a case-insensitive match when no column
                    // has this exact name, so this test reads the same column as the line below.
                    if (rows[i]["USerSignature"].ToString() != "")
                    {
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.GetEncoding(1252).GetBytes(rows[i]["UserSignature"].ToString()));
                        System.Drawing.Bitmap imageNew = new System.Drawing.Bitmap(ms);
                        rows[i]["UserSignatureImage"] = imageNew;
                    }

                    m_DataSetProcess.Tables[tableIndex].ImportRow(rows[i]);
                    rowIndex++;

                    // Sends as soon as the batch reaches the maximum, then empties the batch table
                    // for the next rows.
                    if (rowIndex == m_MaxTicketsPerEmail)
                    {
                        rowIndex = 0;
                        CreatePdfAndEmail(string.Empty, mailIndex++);
                        m_DataSetProcess.Tables[tableIndex].Rows.Clear();
                    }
                }
            }
            // Sends the rows left after the last full batch; with no rows at all nothing is sent.
            if (rowIndex != 0)
            {
                CreatePdfAndEmail(string.Empty, mailIndex++);
                m_DataSetProcess.Tables[tableIndex].Clear();
            }
        }

        /// <summary>
        /// Sends department rows grouped by columnName. Rows with a blank value go out first in
        /// batches, as in SendGroupEmail. Then each distinct non-blank value gets one email holding
        /// every row with that value, however many. c arrives as 0 and is set once the batch table
        /// has been cloned, so the clone happens once.
        /// </summary>
        public void SendGroupEmailBy(string columnName, string s, int c, int tableIndex, int rowIndex, int mailIndex)
        {
            List<string> groupValues = new List<string>();
            int x;

            foreach (DataTable table in m_DataSet.Tables)
            {
                //Add FaceImage and SignatureImage Columns
                DataColumn column1 = new DataColumn("FaceImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column1);

                DataColumn column2 = new DataColumn("SignatureImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column2);

                DataColumn column3 = new DataColumn("UserSignatureImage", typeof(System.Drawing.Bitmap));
                table.Columns.Add(column3);

                // The project columns are filled only in the RMCTracking branches below; elsewhere
                // they stay null.
                DataColumn column4 = new DataColumn("ProjectDailyTotalLoads", typeof(int));
                table.Columns.Add(column4);

                DataColumn column5 = new DataColumn("ProjectDailyTotalWeight", typeof(decimal));
                table.Columns.Add(column5);

                DataColumn column6 = new DataColumn("ProjectDeliveredQuantity", typeof(decimal));
                table.Columns.Add(column6);

                DataColumn column7 = new DataColumn("ProjectRemainingQuantity", typeof(decimal));
                table.Columns.Add(column7);

                //Add Table if doesn't exists
                if (c == 0)
                {
                    m_DataSetProcess.Tables.Add(table.Clone());
                    c++;
                }
                DataRow[] rows = table.Select(s);

                for (int i = 0; i < rows.Length; i++)
                {
                    if (rows[i]["OrderFaceImagePath"].ToString() != "")
                    {
                        string folder = GetFolderName(rows[i]["OrderFaceImagePath"].ToString());
                        System.IO.DirectoryInfo subDir = new System.IO.DirectoryInfo(Path.Combine(BusinessObjects.BOLibrary.MediaPath, folder));
                        if (subDir.Exists)
                            rows[i]["FaceImage"] = System.Drawing.Image.FromFile(subDir + "\\" + rows[i]["OrderFaceImagePath"]);
                    }

                    if (rows[i]["OrderSignaturePath"].ToString() != "")
                    {
                        string folder = GetFolderName(rows[i]["OrderSignaturePath"].ToString());
                        System.IO.DirectoryInfo subDir = new System.IO.DirectoryInfo(Path.Combine(BusinessObjects.BOLibrary.MediaPath, folder));
                        if (subDir.Exists)
                            rows[i]["SignatureImage"] = System.Drawing.Image.FromFile(subDir + "\\" + rows[i]["OrderSignaturePath"]);
                        else
                            rows[i]["SignatureImage"] = System.Drawing.Image.FromFile(BusinessObjects.BOLibrary.MediaPath + "\\" + rows[i]["OrderSignaturePath"].ToString());
                    }
                    else
                    {
                        if (rows[i]["OrderSignature"].ToString() != "")
                        {
                            MemoryStream ms = new MemoryStream(System.Text.Encoding.GetEncoding(1252).GetBytes(rows[i]["OrderSignature"].ToString()));
                            System.Drawing.Bitmap imageNew = new System.Drawing.Bitmap(ms);
                            rows[i]["SignatureImage"] = imageNew;
                        }
                    }

                    if (rows[i]["USerSignature"].ToString() != "")
                    {
                        MemoryStream ms = new MemoryStream(System.Text.Encoding.GetEncoding(1252).GetBytes(rows[i]["UserSignature"].ToString()));
                        System.Drawing.Bitmap imageNew = new System.Drawing.Bitmap(ms);
                        rows[i]["UserSignatureImage"] = imageNew;
                    }

                    // Blank-value rows are batched here; non-blank values are only collected, and
                    // their rows are selected again in the per-value loop.
                    if (rows[i][columnName].ToString() == "")
                    {
                        m_DataSetProcess.Tables[tableIndex].ImportRow(rows[i]);
                        rowIndex++;

                        if (rowIndex == m_MaxTicketsPerEmail)
                        {
                            rowIndex = 0;
                            CreatePdfAndEmail(string.Empty, mailIndex++);
                            m_DataSetProcess.Tables[tableIndex].Rows.Clear();
                        }
                    }
                    else
                        groupValues.Add(rows[i][columnName].ToString());
                }
                // Unlike SendGroupEmail, leftover blank rows are sent after each source table.
                if (rowIndex != 0)
                {
                    CreatePdfAndEmail(string.Empty, mailIndex++);
                    m_DataSetProcess.Tables[tableIndex].Clear();
                }
            }

            // Sorting puts equal values next to each other so the loop below can drop repeats. For
            // B, A, B the list sorts to A, B, B; at x 1 the two B entries match and one is
            // removed, leaving A, B.
            groupValues.Sort();
            x = 0;

            while (x < groupValues.Count - 1)
            {
                if (groupValues[x] == groupValues[x + 1])
                    groupValues.RemoveAt(x);
                else
                    x++;
            }

            // Each distinct value gets one email, sent after its rows from every source table are
            // imported.
            for (int j = 0; j < groupValues.Count; j++)
            {
                string groupFilter = string.Empty;

                foreach (DataTable table in m_DataSet.Tables)
                {
                    // Doubling single quotes keeps the value a valid Select literal. For example,
                    // O'Brien becomes 'O''Brien'. The rows are this department's (s) of that value.
                    groupFilter = String.Format(columnName + "= '{0}'", Regex.Replace(groupValues[j], "[']", "''"));

                    // Selecting on the value again returns all department rows with it, so a value
                    // collected several times still yields each row once.
                    DataRow[] rows = table.Select(s + " AND " + groupFilter);
                    if (c == 0)
                    {
                        m_DataSetProcess.Tables.Add(table.Clone());
                        c++;
                    }

                    // In the RMCTracking application with project grouping, only rows with
                    // OrderStatus 2 are emailed, and each gets project delivery figures and
                    // running totals.
                    if (EDLibrary.CurrentApplication == TelreTiaApplications.RMCTracking && BusinessObjects.BOLibrary.CurrentDepartment.GroupEmailType == BusinessObjects.GroupEmailTypes.ProjectClient)
                    {
                        #region ProjectClient
                        // The load counter restarts at 1 for each value and source table and
                        // counts every status-2 row, including one whose weight does not parse.
                        int i = 1;

                        decimal x1, totalWeight = new decimal();

                        for (int l = 0; l < rows.Length; l++)
                        {
                            if (rows[l]["OrderStatus"].ToString() != "2")
                                continue;


                            BusinessObjects.GenericCollection gcOrders = new BusinessObjects.GenericCollection("Orders");
                            DateTime dtOrders = DateTime.Parse(rows[l]["OrderS2_DateTime"].ToString());
                            // The s format drops fractions of a second, so adding one second lets
                            // the strict less-than include orders in the row's own second. For a
                            // row at 10:15:30.400 the criterion is S2_DateTime before 10:15:31,
                            // and the row's own order counts.
                            TimeSpan tsOrders = new TimeSpan(0, 0, 0, 1, 0);
                            DateTime newDtOrders = dtOrders.Add(tsOrders);

                            // Selects every undeleted order of the department on this project
                            // weighed up to this row's time; their net totals are summed as the
                            // delivered quantity.
                            gcOrders.Criteria = "RecordDeleted = 0 AND DepartmentID = " + BusinessObjects.BOLibrary.CurrentDepartment.ID.ToString() + " AND ProjectName = '" + Regex.Replace(groupValues[j], "[']", "''") + "' AND S2_DateTime < '" + newDtOrders.ToString("s") + "'";

                            gcOrders.ReadCollection();
                            decimal DailyDeliveredQuantity = 0;

                            foreach (BusinessObjects.Order ord in gcOrders)
                                DailyDeliveredQuantity += ord.Lines.TotalNet();

                            rows[l]["ProjectDeliveredQuantity"] = DailyDeliveredQuantity.ToString();
                            // Remaining is ordered minus delivered; 100 ordered and 37.5 delivered
                            // gives 62.5. The cast needs ProjectOrderedQuantity to hold a decimal,
                            // and a null value throws InvalidCastException.
                            rows[l]["ProjectRemainingQuantity"] = (decimal)rows[l]["ProjectOrderedQuantity"] - DailyDeliveredQuantity;

                            rows[l]["ProjectDailyTotalLoads"] = i;
                            i++;

                            // Only rows whose net weight parses are imported. The running total is
                            // rounded to 2 places after each add, using decimal.Round's default
                            // rounding to even, so 10.005 then 3.2 gives 10.00 and then 13.20.
                            if (decimal.TryParse(rows[l]["OrderLineNetWeight"].ToString(), out x1))
                            {
                                totalWeight += x1;
                                totalWeight = decimal.Round(totalWeight, 2);

                                rows[l]["ProjectDailyTotalWeight"] = totalWeight.ToString();

                                m_DataSetProcess.Tables[tableIndex].ImportRow(rows[l]);
                            }
                        }
                        #endregion
                    }
                    else if (EDLibrary.CurrentApplication == TelreTiaApplications.RMCTracking && BusinessObjects.BOLibrary.CurrentDepartment.GroupEmailType == BusinessObjects.GroupEmailTypes.GroupByCustomer)
                    {
                        #region GroupByCustomer
                        // For customer grouping in RMCTracking, every status-2 row is imported.
                        // Project figures are added only for rows with a project name, using that
                        // row's own project rather than the group value.
                        for (int l = 0; l < rows.Length; l++)
                        {
                            if (rows[l]["OrderStatus"].ToString() != "2")
                                continue;

                            if (rows[l]["ProjectClientName"].ToString() != string.Empty)
                            {

                                BusinessObjects.GenericCollection gcOrders = new BusinessObjects.GenericCollection("Orders");
                                DateTime dtOrders = DateTime.Parse(rows[l]["OrderS2_DateTime"].ToString());
                                TimeSpan tsOrders = new TimeSpan(0, 0, 0, 1, 0);
                                DateTime newDtOrders = dtOrders.Add(tsOrders);

                                gcOrders.Criteria = "RecordDeleted = 0 AND DepartmentID = " + BusinessObjects.BOLibrary.CurrentDepartment.ID.ToString() + " AND ProjectName = '" + Regex.Replace(rows[l]["ProjectClientName"].ToString(), "[']", "''") + "' AND S2_DateTime < '" + newDtOrders.ToString("s") + "'";

                                gcOrders.ReadCollection();
                                decimal DailyDeliveredQuantity = 0;

                                foreach (BusinessObjects.Order ord in gcOrders)
                                    DailyDeliveredQuantity += ord.Lines.TotalNet();

                                rows[l]["ProjectDeliveredQuantity"] = DailyDeliveredQuantity.ToString();
                                rows[l]["ProjectRemainingQuantity"] = (decimal)rows[l]["ProjectOrderedQuantity"] - DailyDeliveredQuantity;
                            }
                            m_DataSetProcess.Tables[tableIndex].ImportRow(rows[l]);
                        }
                        #endregion
                    }
                    else
                        for (int l = 0; l < rows.Length; l++)
                            m_DataSetProcess.Tables[tableIndex].ImportRow(rows[l]);
                }
                // groupFilter depends only on the value, so it is the same string whichever table
                // pass set it last. An email is sent even when the branches above imported no
                // rows.
                CreatePdfAndEmail(groupFilter, mailIndex++);
                m_DataSetProcess.Tables[tableIndex].Clear();
            }
        }

        #endregion
    }
}
