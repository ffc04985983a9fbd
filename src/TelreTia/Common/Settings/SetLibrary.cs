using System;
using System.Globalization;
using System.IO;
using System.Threading;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia.Common.Settings
{
    /// <summary>Settings of the current department and user.</summary>
    public static class SetLibrary
    {
        /// <summary>The setting of that item for the current department, read by its name.</summary>
        public static AppSetting GetAppSetting(AppSettingsItems item)
        {
            return DBAccess.GetAppSetting(item.ToString(), DefaultValue(item), null, BOLibrary.CurrentDepartment, null);
        }

        /// <summary>
        /// Sets the current thread's culture and UI culture from the current user's "Language"
        /// setting (the int value of the Language enum; English when none is stored).
        /// </summary>
        public static void InitializeCultureInfo()
        {
            AppSetting setting = DBAccess.GetAppSetting("Language", (int)Language.English, null, null, EDLibrary.CurrentUser);
            CultureInfo culture = new CultureInfo(CultureName((Language)Convert.ToInt32(setting.Value)));
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        private static string CultureName(Language language)
        {
            switch (language)
            {
                case Language.English:
                default:
                    return "en-US";
            }
        }

        internal static object DefaultValue(AppSettingsItems item)
        {
            switch (item)
            {
                case AppSettingsItems.NagAllowSendEmail:
                case AppSettingsItems.ReceiptPrintingMethod:
                    return 0;
                case AppSettingsItems.PrintSecondReceipt:
                    return false;
                case AppSettingsItems.ReceiptTemplatePath:
                    return Path.Combine(Path.GetDirectoryName(typeof(SetLibrary).Assembly.Location), "Recipts", "Ticket.mrt");
                case AppSettingsItems.ManagerEmails:
                    return Path.Combine(Path.GetDirectoryName(typeof(SetLibrary).Assembly.Location), "Recipts", "Receipt.txt");
                default:
                    return string.Empty;
            }
        }
    }
}
