using System;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>Database access of the business layer: connection, aggregates, numbering and settings.</summary>
    public static class DBAccess
    {
        public static string ConnectionString { get; set; }

        /// <summary>True while settings may be served from a cache instead of the database.</summary>
        public static bool UseCachedAppSettings { get; set; }

        /// <summary>The address of the web service, without "/connectivity.asmx".</summary>
        public static string WebServiceAddrress
        {
            get { return Engine.EngineInformation.WebServiceAddress; }
        }

        /// <summary>The number of rows of a table matching the criteria (empty for all rows).</summary>
        public static int GetCount(string tableName, string criteria)
        {
            throw new NotImplementedException();
        }

        /// <summary>The sum of a column over the rows matching the criteria.</summary>
        public static decimal GetSum(string tableName, string columnName, string criteria)
        {
            throw new NotImplementedException();
        }

        /// <summary>The next free RefNo of a table within a company.</summary>
        public static int GetNextRefNo(string tableName, Company company)
        {
            throw new NotImplementedException();
        }

        /// <summary>The next free RefNo of a table within a department.</summary>
        public static int GetNextRefNo(string tableName, Department department)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The setting of that name for the most specific of company, department and user given
        /// (null for none); a setting not stored yet is made with the default value.
        /// </summary>
        public static AppSetting GetAppSetting(string name, object defaultValue, Company company, Department department, User user)
        {
            throw new NotImplementedException();
        }

        /// <summary>As the five-argument form, for one computer.</summary>
        public static AppSetting GetAppSetting(string name, object defaultValue, Company company, Department department, User user, string computerName)
        {
            throw new NotImplementedException();
        }
    }
}
