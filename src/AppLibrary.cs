using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Application-wide state and helpers of the weighing program.
    /// </summary>
    public static class AppLibrary
    {
        /// <summary>
        /// Path of DBStructure.xsd, or null when the file is absent.
        /// </summary>
        public static string DatabaseStructureFile { get; set; }

        public static string ReportsURL { get; set; } = string.Empty;

        public static DockManager MainDockManager
        {
            get { return EDLibrary.MainDockManager; }
        }

        public static Company CurrentCompany
        {
            get { return BOLibrary.CurrentCompany; }
            set { BOLibrary.CurrentCompany = value; }
        }

        public static Department CurrentDepartment
        {
            get { return BOLibrary.CurrentDepartment; }
            set { BOLibrary.CurrentDepartment = value; }
        }

        /// <summary>
        /// The service's connection strings, decrypted, as a settings collection.
        /// </summary>
        public static ConnectionStringSettingsCollection ConvertToConnectionStringSettingsCollection(Connectivity.SerializableConnectionString[] connectionStrings)
        {
            ConnectionStringSettingsCollection collection = new ConnectionStringSettingsCollection();
            Encryptor encryptor = new Encryptor();
            foreach (Connectivity.SerializableConnectionString cs in connectionStrings)
                collection.Add(new ConnectionStringSettings(cs.Name, encryptor.Decrypt(cs.ConnectionString), cs.ProviderName));
            return collection;
        }

        /// <summary>
        /// Opens the editor's list as a document in the main window, or brings forward the one already open.
        /// </summary>
        public static void ShowSelector(Editors editor)
        {
            Content content = MainDockManager.Contents.OfType<Content>().FirstOrDefault(c => c.Controls.OfType<SelectorControl>().Any(s => s.Editor == editor));
            (content ?? Selector.ObjectSelector(editor, null, true)).Show(MainDockManager, DockState.Document);
        }

        /// <summary>
        /// Applies the current department's settings (AppSettings rows, their defaults when missing)
        /// to the editors and the business layer, the company's reports address, and the cash drawer
        /// of this computer.
        /// </summary>
        public static void SetApplicationSettings()
        {
            EDLibrary.CustomDateFormat = Setting("CustomDateFormat", string.Empty);
            EDLibrary.DefaultCurrencyDecimals = Convert.ToInt32(Setting("DefaultCurrencyDecimals", 2));
            EDLibrary.DefaultUnitDecimals = Convert.ToInt32(Setting("DefaultUnitDecimals", 0));
            EDLibrary.WeighingsWarnLevel = Convert.ToInt32(Setting("WeighingsWarnLevel", 100));
            EDLibrary.DeviceManagerUseCamera = BoolSetting("DeviceManagerUseCamera");
            EDLibrary.DMPrintActivated = BoolSetting("DMPrintActivated");
            EDLibrary.InvoicePrinterActivated = BoolSetting("InvoicePrinterActivated");
            EDLibrary.LabelPrinterActivated = BoolSetting("LabelPrinterActivated");
            EDLibrary.PrintFDLEReport = BoolSetting("PrintFDLEReport");
            EDLibrary.PublicWeighing = BoolSetting("PublicWeighing");
            EDLibrary.SendMediaByEmail = BoolSetting("SendMediaByEmail");
            EDLibrary.SendReceiptByEmail = BoolSetting("SendReceiptByEmail");
            EDLibrary.ShippingNotesPrinterActivated = BoolSetting("ShippingNotesPrinterActivated");
            EDLibrary.SingleWeighingInterface = BoolSetting("SingleWeighingInterface");
            EDLibrary.TelretiaSyncEnabled = BoolSetting("TelretiaSyncEnabled");
            EDLibrary.UseInventory = BoolSetting("UseInventory");
            ReportsURL = DBAccess.GetAppSetting("ReportsURL", string.Empty, CurrentCompany, null, null).Value;

            BOLibrary.MediaPath = Setting("MediaPath", Path.Combine(Application.StartupPath, "Media"));
            BOLibrary.AutoDeletePdfTicketFiles = BoolSetting("AutoDeletePdfTicketFiles");
            BOLibrary.AllowMultiplePayments = BoolSetting("AllowMultiplePayments");
            BOLibrary.EnablePOSWindow = BoolSetting("EnablePOSWindow");
            BOLibrary.BuyAsDefaultTicketDirection = BoolSetting("BuyAsDefaultTicketDirection");
            BOLibrary.SellerMinimumAgeRequired = Convert.ToInt32(Setting("SellerMinimumAgeRequired", 0));

            CashDrawer cashDrawer = new CashDrawer();
            int cashDrawerID = Convert.ToInt32(DBAccess.GetAppSetting("CashDrawer", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value);
            if (cashDrawerID != 0)
                cashDrawer.Read(cashDrawerID);
            BOLibrary.CashDrawer = cashDrawer;
        }

        /// <summary>
        /// Applies the current department's rules on what a ticket must hold before it is finished:
        /// every BOLibrary flag named ...Required, from the AppSetting of the same name.
        /// </summary>
        public static void SetApplicationSecurity()
        {
            foreach (PropertyInfo property in typeof(BOLibrary).GetProperties(BindingFlags.Public | BindingFlags.Static))
                if (property.PropertyType == typeof(bool) && property.Name.EndsWith("Required"))
                    property.SetValue(null, BoolSetting(property.Name));
        }

        /// <summary>
        /// The value of the current department's setting of that name.
        /// </summary>
        private static string Setting(string name, object defaultValue)
        {
            return DBAccess.GetAppSetting(name, defaultValue, null, CurrentDepartment, null).Value;
        }

        /// <summary>
        /// A yes/no setting of the current department, false by default; "1" and "True" mean yes.
        /// </summary>
        private static bool BoolSetting(string name)
        {
            string value = Setting(name, false);
            return value == "1" || string.Equals(value, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
    }
}
