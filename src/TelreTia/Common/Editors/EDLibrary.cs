using System;
using System.Data;
using System.Data.SqlClient;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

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
        /// The remote order being weighed, or null.
        /// </summary>
        public static RemoteOrderSession CurrentRemoteOrder { get; set; }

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
        /// The current user's permission on an editor.
        /// </summary>
        public static Permissions GetPermission(Editors editor)
        {
            if (CurrentUser == null)
                return Permissions.NoAccess;
            Profile profile = CurrentUser.Profile;
            object administrator = profile["IsAdministrator"].Value;
            if (administrator != null && !(administrator is DBNull) && Convert.ToBoolean(administrator))
                return Permissions.FullControl;

            DataTable rows = ReadTable("SELECT Permission FROM ProfilePermissions WHERE ProfileID = @ProfileID AND Editor = @Editor AND RecordDeleted = 0",
                "@ProfileID", profile.ID, "@Editor", (int)editor);
            return rows.Rows.Count == 0 ? Permissions.NoAccess : (Permissions)Convert.ToInt32(rows.Rows[0][0]);
        }

        /// <summary>
        /// The rows a query gives; the parameters come as name, value pairs.
        /// </summary>
        internal static DataTable ReadTable(string sql, params object[] parameters)
        {
            DataTable table = new DataTable();
            using (SqlConnection connection = new SqlConnection(DBAccess.ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                    adapter.SelectCommand.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                adapter.Fill(table);
            }
            return table;
        }

        public static void SendUnhandledExceptionByEmail(string subject, object exception)
        {
            throw new NotImplementedException();
        }

        public static void SendEmailsWithAttchamentFile(Order order, AppSetting ticketTemplate, string text)
        {
            throw new NotImplementedException();
        }

        public static void SendSMS(Order order, string text)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The newer version offered at the update address, or an empty string.
        /// </summary>
        public static string UpdateAvailable(string url, string version)
        {
            throw new NotImplementedException();
        }

        public static void UpdateUpdater(string url)
        {
            throw new NotImplementedException();
        }
    }
}
