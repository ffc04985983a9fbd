using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using TelreTia.Common.DBEngine;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>Database access of the business layer: connection, aggregates, numbering and settings.</summary>
    public static class DBAccess
    {
        private static readonly Dictionary<string, Dictionary<string, Type>> s_Columns = new Dictionary<string, Dictionary<string, Type>>();
        private static readonly Dictionary<string, AppSetting> s_AppSettings = new Dictionary<string, AppSetting>();

        public static string ConnectionString { get; set; }

        /// <summary>True while settings already read are served from a cache instead of the database.</summary>
        public static bool UseCachedAppSettings { get; set; }

        /// <summary>The address of the web service, without "/connectivity.asmx".</summary>
        public static string WebServiceAddrress
        {
            get { return Engine.EngineInformation.WebServiceAddress; }
        }

        /// <summary>An open connection to ConnectionString.</summary>
        internal static SqlConnection OpenConnection()
        {
            SqlConnection connection = new SqlConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>The columns of a table with their types, read once per connection string.</summary>
        internal static Dictionary<string, Type> GetColumns(string tableName)
        {
            string key = ConnectionString + "|" + tableName;
            Dictionary<string, Type> columns;
            if (!s_Columns.TryGetValue(key, out columns))
            {
                columns = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
                using (SqlConnection connection = OpenConnection())
                using (SqlCommand command = new SqlCommand("SELECT * FROM [" + tableName + "] WHERE 1 = 0", connection))
                using (SqlDataReader reader = command.ExecuteReader())
                    for (int i = 0; i < reader.FieldCount; i++)
                        columns[reader.GetName(i)] = reader.GetFieldType(i);
                s_Columns[key] = columns;
            }
            return columns;
        }

        /// <summary>The number of rows of a table matching the criteria (empty for all rows).</summary>
        public static int GetCount(string tableName, string criteria)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [" + tableName + "]" + Where(criteria)));
        }

        /// <summary>The sum of a column over the rows matching the criteria; 0 when there are none.</summary>
        public static decimal GetSum(string tableName, string columnName, string criteria)
        {
            object sum = Scalar("SELECT SUM([" + columnName + "]) FROM [" + tableName + "]" + Where(criteria));
            return sum == DBNull.Value ? 0m : Convert.ToDecimal(sum);
        }

        /// <summary>The next free RefNo of a table within a company.</summary>
        public static int GetNextRefNo(string tableName, Company company)
        {
            return NextNumber(tableName, "RefNo", "CompanyID", company);
        }

        /// <summary>The next free RefNo of a table within a department.</summary>
        public static int GetNextRefNo(string tableName, Department department)
        {
            return NextNumber(tableName, "RefNo", "DepartmentID", department);
        }

        /// <summary>
        /// The setting of that name for exactly the scope given: company, department and user
        /// (null or new for none); a setting not stored yet is a new AppSetting with the default
        /// value and that scope, stored by its Write().
        /// </summary>
        public static AppSetting GetAppSetting(string name, object defaultValue, Company company, Department department, User user)
        {
            return GetAppSetting(name, defaultValue, company, department, user, null);
        }

        /// <summary>As the five-argument form, for one computer (null or empty for none).</summary>
        public static AppSetting GetAppSetting(string name, object defaultValue, Company company, Department department, User user, string computerName)
        {
            object companyID = ScopeID(company);
            object departmentID = ScopeID(department);
            object userID = ScopeID(user);
            object computer = string.IsNullOrEmpty(computerName) ? null : computerName;

            string key = name + "|" + companyID + "|" + departmentID + "|" + userID + "|" + computer + "|" + ConnectionString;
            AppSetting setting;
            if (UseCachedAppSettings && s_AppSettings.TryGetValue(key, out setting))
                return setting;

            setting = new AppSetting();
            using (SqlConnection connection = OpenConnection())
            using (SqlCommand command = new SqlCommand("SELECT MIN(ID) FROM AppSettings WHERE Name = @Name", connection))
            {
                command.Parameters.AddWithValue("@Name", name);
                AddScope(command, "CompanyID", companyID);
                AddScope(command, "DepartmentID", departmentID);
                AddScope(command, "UserID", userID);
                AddScope(command, "ComputerName", computer);
                object id = command.ExecuteScalar();
                if (id != DBNull.Value)
                    setting.Read(Convert.ToInt32(id));
            }

            if (setting.IsNew)
            {
                setting.Name = name;
                setting.Value = Convert.ToString(defaultValue);
                setting.SetScope(companyID, departmentID, userID, computer);
            }
            s_AppSettings[key] = setting;
            return setting;
        }

        private static object ScopeID(PersistentObject obj)
        {
            return obj == null || obj.IsNew ? null : (object)obj.ID;
        }

        private static void AddScope(SqlCommand command, string column, object value)
        {
            if (value == null)
                command.CommandText += " AND " + column + " IS NULL";
            else
            {
                command.CommandText += " AND " + column + " = @" + column;
                command.Parameters.AddWithValue("@" + column, value);
            }
        }

        /// <summary>The next free number of a table's numbering column within the owner (its column ownerColumn).</summary>
        internal static int NextNumber(string tableName, string numberColumn, string ownerColumn, PersistentObject owner)
        {
            using (SqlConnection connection = OpenConnection())
            using (SqlCommand command = new SqlCommand("SELECT MAX([" + numberColumn + "]) FROM [" + tableName + "] WHERE " + ownerColumn + " = @ID", connection))
            {
                command.Parameters.AddWithValue("@ID", owner == null ? 0 : owner.ID);
                object max = command.ExecuteScalar();
                return max == DBNull.Value ? 1 : Convert.ToInt32(max) + 1;
            }
        }

        private static string Where(string criteria)
        {
            return string.IsNullOrEmpty(criteria) ? string.Empty : " WHERE " + criteria;
        }

        private static object Scalar(string sql)
        {
            using (SqlConnection connection = OpenConnection())
            using (SqlCommand command = new SqlCommand(sql, connection))
                return command.ExecuteScalar();
        }
    }
}
