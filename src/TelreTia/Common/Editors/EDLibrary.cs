using System;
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
            throw new NotImplementedException();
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
