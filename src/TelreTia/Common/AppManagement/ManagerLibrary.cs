using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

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
        /// Connected terminals, by terminal id.
        /// </summary>
        public static Dictionary<string, SocketClient> SocketClients { get; } = new Dictionary<string, SocketClient>();

        public static string ComputerNameInRealEnvironment
        {
            get { return Environment.MachineName; }
        }

        public static void ShowException(Form owner, Exception ex)
        {
            throw new NotImplementedException();
        }

        public static void ShowException(Exception ex, Department department, string userName)
        {
            throw new NotImplementedException();
        }

        public static void ShowException(Exception ex, bool sendByEmail, Department department, string userName)
        {
            throw new NotImplementedException();
        }

        public static void ShowException(Form owner, Exception ex, bool sendByEmail, Department department, string userName)
        {
            throw new NotImplementedException();
        }

        public static void LogEventIntoDatabase(EventLogEntryType type, string title, string text, string reference, Department department, User user, string computerName)
        {
            throw new NotImplementedException();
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
            public static bool CanRegister
            {
                get { throw new NotImplementedException(); }
            }

            public static bool Register()
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The licence in force: subscription, purchased and available weighings, trials.
        /// </summary>
        public static class LicenseManagerEx
        {
            public static int Purchased
            {
                get { throw new NotImplementedException(); }
            }

            public static bool IsYearly
            {
                get { throw new NotImplementedException(); }
            }

            public static bool IsDealerKey
            {
                get { throw new NotImplementedException(); }
            }

            public static bool IsTwoWeekTrial
            {
                get { throw new NotImplementedException(); }
            }

            public static int AvailableWeighings
            {
                get { throw new NotImplementedException(); }
            }

            public static int AvailableYearlyWeighings
            {
                get { throw new NotImplementedException(); }
            }

            public static bool LicenseIW8Enabled
            {
                get { throw new NotImplementedException(); }
            }

            public static void WeighingAdd()
            {
                throw new NotImplementedException();
            }

            public static void WeighingDone(Order order)
            {
                throw new NotImplementedException();
            }

            public static void CheckTrialPeriod()
            {
                throw new NotImplementedException();
            }

            public static DataSet GetSubscriptionPrices()
            {
                throw new NotImplementedException();
            }

            public static int GetCurrentLicense()
            {
                throw new NotImplementedException();
            }

            public static int CreateNewSubscription(string customerName, int licenseType, decimal amount)
            {
                throw new NotImplementedException();
            }

            public static int RegisterNewLicense()
            {
                throw new NotImplementedException();
            }
        }
    }
}
