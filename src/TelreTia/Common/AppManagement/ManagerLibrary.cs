using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia.Common.AppManagement
{
    /// <summary>
    /// Application management: error reporting, the event log, licensing and terminal sockets.
    /// </summary>
    public static class ManagerLibrary
    {
        /// <summary>
        /// End-of-message marker of the terminal socket protocol.
        /// </summary>
        public static readonly string EOF = "<EOF>";

        /// <summary>
        /// The terminals, by address.
        /// </summary>
        public static Dictionary<string, SocketClient> SocketClients { get; } = new Dictionary<string, SocketClient>();

        /// <summary>
        /// Takes the terminals from the setting Terminals: their addresses, "host:port", separated by ';'.
        /// </summary>
        public static void LoadTerminals()
        {
            SocketClients.Clear();
            foreach (string address in DBAccess.GetAppSetting("Terminals", string.Empty, null, null, null).Value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                SocketClients[address.Trim()] = new SocketClient(address.Trim());
        }

        public static string ComputerNameInRealEnvironment
        {
            get { return Environment.MachineName; }
        }

        public static void ShowException(Form owner, Exception ex)
        {
            ShowException(owner, ex, false, null, string.Empty);
        }

        public static void ShowException(Exception ex, Department department, string userName)
        {
            ShowException(null, ex, false, department, userName);
        }

        public static void ShowException(Exception ex, bool sendByEmail, Department department, string userName)
        {
            ShowException(null, ex, sendByEmail, department, userName);
        }

        /// <summary>
        /// Shows the exception in the program's error box (owner may be null); with sendByEmail the
        /// report is mailed first, and a failure to mail it is ignored.
        /// </summary>
        public static void ShowException(Form owner, Exception ex, bool sendByEmail, Department department, string userName)
        {
            if (sendByEmail)
            {
                try
                {
                    EDLibrary.SendUnhandledExceptionByEmail("W8 error" + (department == null ? string.Empty : " - " + department.Name) + (string.IsNullOrEmpty(userName) ? string.Empty : " - " + userName), ex);
                }
                catch { }
            }

            using (ExceptionForm frm = new ExceptionForm(ex, userName))
            {
                if (owner == null || owner.IsDisposed)
                    frm.ShowDialog();
                else
                    frm.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Writes a row into the Events table.
        /// </summary>
        public static void LogEventIntoDatabase(EventLogEntryType type, string title, string text, string reference, Department department, User user, string computerName)
        {
            using (SqlConnection connection = DBAccess.OpenConnection())
            using (SqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "INSERT INTO Events (Type, Title, Text, Reference, ComputerName, UserName, DepartmentID, RecordCreated, RecordDeleted) VALUES (@Type, @Title, @Text, @Reference, @ComputerName, @UserName, @DepartmentID, @RecordCreated, 0)";
                command.Parameters.AddWithValue("@Type", (int)type);
                command.Parameters.AddWithValue("@Title", title ?? string.Empty);
                command.Parameters.AddWithValue("@Text", text ?? string.Empty);
                command.Parameters.AddWithValue("@Reference", reference ?? string.Empty);
                command.Parameters.AddWithValue("@ComputerName", computerName ?? string.Empty);
                command.Parameters.AddWithValue("@UserName", user == null ? string.Empty : user.Name);
                command.Parameters.AddWithValue("@DepartmentID", department == null || department.IsNew ? (object)DBNull.Value : department.ID);
                command.Parameters.AddWithValue("@RecordCreated", DateTime.Now);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Licence constants.
        /// </summary>
        public static class AppConstants
        {
            public enum LicenseType
            {
                _1DAY,
                _100,
                _200,
                _500,
                _1000,
                _2000,
                _5000,
                _3MONTHS,
                _1YEAR,
                _CANCELLED,
                _DEVELOPER
            }
        }

        /// <summary>
        /// Registration of the installation.
        /// </summary>
        public static class LicenseManager
        {
            /// <summary>
            /// True while the database holds no licence from the registration service.
            /// </summary>
            public static bool CanRegister
            {
                get { return string.IsNullOrEmpty(DBAccess.GetAppSetting("DBLicense", string.Empty, null, null, null).Value); }
            }

            /// <summary>
            /// Registers the installation with the licence service and keeps the licence it gives in
            /// the database; a refusal is shown and gives false.
            /// </summary>
            public static bool Register()
            {
                try
                {
                    string license = new licensing.Registration().RegisterDatabase(Environment.MachineName + DateTime.Now.ToString(), BOLibrary.CurrentCompany.Name,
                        EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    AppSetting setting = DBAccess.GetAppSetting("DBLicense", string.Empty, null, null, null);
                    setting.Value = license;
                    setting.Write();
                    return true;
                }
                catch (System.Net.WebException ex)
                {
                    MessageBox.Show(ex.Message, "Register", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
        }

        /// <summary>
        /// The licence in force: subscription, purchased and available weighings, trials.
        /// </summary>
        public static class LicenseManagerEx
        {
            /// <summary>
            /// The licence registered with the licence server, or null: nothing is registered, and
            /// the program runs in its two-week trial. Only a registration accepted by the server sets it.
            /// </summary>
            private static AppConstants.LicenseType? s_License;
            private static DateTime s_LicenseExpires;
            private static int s_LicensePurchased;

            /// <summary>The tickets bought with a prepaid licence.</summary>
            public static int Purchased
            {
                get { return s_License == null ? 0 : s_LicensePurchased; }
            }

            public static bool IsYearly
            {
                get { return s_License == AppConstants.LicenseType._3MONTHS || s_License == AppConstants.LicenseType._1YEAR; }
            }

            public static bool IsDealerKey
            {
                get { return s_License == AppConstants.LicenseType._1DAY; }
            }

            public static bool IsTwoWeekTrial
            {
                get { return s_License == null; }
            }

            /// <summary>The tickets left of those bought.</summary>
            public static int AvailableWeighings
            {
                get { return Math.Max(0, Purchased - Convert.ToInt32(DBAccess.GetAppSetting("WeighingsDone", 0, null, null, null).Value)); }
            }

            /// <summary>The days left of the subscription, the dealer key or the trial.</summary>
            public static int AvailableYearlyWeighings
            {
                get { return Math.Max(0, ((IsTwoWeekTrial ? TrialEnd : s_LicenseExpires) - DateTime.Today).Days); }
            }

            public static bool LicenseIW8Enabled
            {
                get { return IsYearly; }
            }

            /// <summary>
            /// The end of the two-week trial, counted from the database's first use (the day the
            /// first ticket was started), which the database keeps.
            /// </summary>
            public static DateTime TrialEnd
            {
                get
                {
                    AppSetting start = DBAccess.GetAppSetting("TrialStart", DateTime.Today.ToString("yyyy-MM-dd"), null, null, null);
                    if (start.IsNew)
                        start.Write();
                    return DateTime.ParseExact(start.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture).AddDays(14);
                }
            }

            /// <summary>Refuses a new ticket once the trial or subscription is over, or the bought tickets are used up.</summary>
            public static void WeighingAdd()
            {
                CheckTrialPeriod();
                if (s_License != null && !IsYearly && !IsDealerKey && AvailableWeighings <= 0)
                    throw new Exception("All the tickets of your licence have been used. Please renew your subscription to add new tickets.");
            }

            /// <summary>Counts a finished ticket against the tickets bought.</summary>
            public static void WeighingDone(Order order)
            {
                AppSetting done = DBAccess.GetAppSetting("WeighingsDone", 0, null, null, null);
                done.Value = (Convert.ToInt32(done.Value) + 1).ToString();
                done.Write();
            }

            public static void CheckTrialPeriod()
            {
                if ((IsTwoWeekTrial || IsYearly || IsDealerKey) && AvailableYearlyWeighings <= 0)
                    throw new Exception(IsTwoWeekTrial ? "Your trial period has ended. Please register the program to add new tickets."
                        : "Your subscription has ended. Please renew it to add new tickets.");
            }

            public static DataSet GetSubscriptionPrices()
            {
                try
                {
                    return new licensing.Registration().GetSubscriptionPrices();
                }
                catch (System.Net.WebException)
                {
                    DataSet prices = new DataSet();
                    prices.Tables.Add();
                    return prices;
                }
            }

            public static int GetCurrentLicense()
            {
                try
                {
                    return new licensing.Registration().GetCurrentLicense(Environment.MachineName);
                }
                catch (System.Net.WebException)
                {
                    return -1;
                }
            }

            public static int CreateNewSubscription(string customerName, int licenseType, decimal amount)
            {
                try
                {
                    return new licensing.Registration().CreateNewSubscription(Environment.MachineName, customerName, licenseType, amount);
                }
                catch (System.Net.WebException)
                {
                    return -1;
                }
            }

            public static int RegisterNewLicense()
            {
                try
                {
                    return new licensing.Registration().RegisterNewLicense(Environment.MachineName);
                }
                catch (System.Net.WebException)
                {
                    return 0;
                }
            }
        }
    }
}
