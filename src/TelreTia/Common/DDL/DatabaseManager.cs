/*
 * Brings each configured SQL Server database in line with a DataSet schema read from an XSD.
 * Validate creates the database through master when it is absent, creates each missing table, adds
 * each missing column and then runs the script files. ColumnDefinition, SqlType and SqlLiteral
 * turn DataColumn settings into T-SQL. A failing statement raises ExecutionFailed and the run goes
 * on, so one call can report several failures. Any other error raises ValidationFailed and ends
 * that connection's run, and a run with no failures raises Validated with the connection's name.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TelreTia.Common.DDL
{
    public delegate void DatabaseManagerEventHandler(object sender, DatabaseManagerEventArgs e);

    public class DatabaseManagerEventArgs : EventArgs
    {
        public DatabaseManagerEventArgs(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; private set; }
        public Exception Exception { get; private set; }
    }

    public enum SQLServerSchemaCollection
    {
        Databases
    }

    /// <summary>
    /// Creates or extends SQL Server databases to match the DataSet schema in DatabaseStructureFile
    /// (every table with its columns, identity and primary key), then runs the *.sql statement files
    /// of SQLStatementPath in name order, each split into batches on lines that read GO.
    /// Both paths default to the folder of the running program.
    /// </summary>
    public class DatabaseManager
    {
        /// <summary>
        /// The connections that Validate() walks; the parameterless constructor passes an empty
        /// collection, so Validate() then does nothing and returns true.
        /// </summary>
        private readonly ConnectionStringSettingsCollection m_Connections;

        public event DatabaseManagerEventHandler ExecutionFailed;
        public event DatabaseManagerEventHandler ValidationFailed;
        public event DatabaseManagerEventHandler Validated;

        public DatabaseManager() : this(new ConnectionStringSettingsCollection()) { }

        public DatabaseManager(ConnectionStringSettingsCollection connections)
        {
            m_Connections = connections;
            DatabaseStructureFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBStructure.xsd");
            SQLStatementPath = AppDomain.CurrentDomain.BaseDirectory;
        }

        public string DatabaseStructureFile { get; set; }
        public string SQLStatementPath { get; set; }

        public static DataTable GetDatabaseSchema(SqlConnection connection, SQLServerSchemaCollection collection)
        {
            if (connection.State != ConnectionState.Open)
                connection.Open();
            return connection.GetSchema(collection.ToString());
        }

        public bool Validate()
        {
            bool result = true;
            foreach (ConnectionStringSettings settings in m_Connections)
                result &= Validate(settings);
            return result;
        }

        public bool Validate(ConnectionStringSettings settings)
        {
            if (!File.Exists(DatabaseStructureFile))
                return Fail(ValidationFailed, "Database structure file '" + DatabaseStructureFile + "' not found.", null);
            DataSet structure = new DataSet();
            // Only the schema is read: table names, column types, AutoIncrement, AllowDBNull,
            // defaults, MaxLength and primary keys drive the generated DDL.
            structure.ReadXmlSchema(DatabaseStructureFile);
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(settings.ConnectionString);
            try
            {
                // Runs before the target connection opens, because opening a connection to a
                // catalog that does not exist fails.
                CreateDatabaseIfMissing(builder);
                using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                {
                    connection.Open();
                    DataTable existing = new DataTable();
                    // One query loads every column of every table, so each structure table is
                    // checked against this in-memory list rather than with a query of its own.
                    new SqlDataAdapter("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS", connection).Fill(existing);
                    bool ok = true;
                    foreach (DataTable table in structure.Tables)
                    {
                        // Names are lowered on both sides, so a column that differs only in case
                        // counts as present; a table with no matching rows here is treated as
                        // absent and created whole.
                        string[] columns = existing.Select("TABLE_NAME = '" + table.TableName + "'").Select(r => r["COLUMN_NAME"].ToString().ToLowerInvariant()).ToArray();
                        if (columns.Length == 0)
                            ok &= Execute(connection, CreateTableStatement(table));
                        else
                            foreach (DataColumn column in table.Columns)
                                if (!columns.Contains(column.ColumnName.ToLowerInvariant()))
                                    ok &= Execute(connection, "ALTER TABLE [" + table.TableName + "] ADD " + ColumnDefinition(column));
                    }
                    // Scripts run after the tables exist, in case-insensitive name order, so names
                    // such as 01_x.sql and 02_y.sql set the order; a missing folder skips this
                    // step.
                    if (Directory.Exists(SQLStatementPath))
                        foreach (string file in Directory.GetFiles(SQLStatementPath, "*.sql").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                            foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                                if (batch.Trim().Length > 0)
                                    ok &= Execute(connection, batch);
                    // Failures have already been reported through ExecutionFailed, so this returns
                    // without raising ValidationFailed or Validated.
                    if (!ok)
                        return false;
                }
            }
            catch (Exception ex)
            {
                return Fail(ValidationFailed, ex.Message, ex);
            }
            Validated?.Invoke(this, new DatabaseManagerEventArgs(settings.Name, null));
            return true;
        }

        /// <summary>
        /// Database files left on the server without being attached; this server keeps none.
        /// </summary>
        public string[] GetExistingDatabaseFilesNotAttached(ConnectionStringSettings settings)
        {
            return null;
        }

        private static void CreateDatabaseIfMissing(SqlConnectionStringBuilder builder)
        {
            SqlConnectionStringBuilder master = new SqlConnectionStringBuilder(builder.ConnectionString) { InitialCatalog = "master" };
            using (SqlConnection connection = new SqlConnection(master.ConnectionString))
            {
                connection.Open();
                // The lookup takes the name as a parameter, but CREATE DATABASE can't, so there
                // the name is bracketed with every ] doubled.
                SqlCommand exists = new SqlCommand("SELECT count(*) FROM sys.databases WHERE name = @name", connection);
                exists.Parameters.AddWithValue("@name", builder.InitialCatalog);
                if (Convert.ToInt32(exists.ExecuteScalar()) == 0)
                    new SqlCommand("CREATE DATABASE [" + builder.InitialCatalog.Replace("]", "]]") + "]", connection).ExecuteNonQuery();
            }
        }

        private bool Execute(SqlConnection connection, string sql)
        {
            try
            {
                // Only SqlException is caught here; any other exception reaches Validate's catch
                // and ends that connection's run.
                new SqlCommand(sql, connection).ExecuteNonQuery();
                return true;
            }
            catch (SqlException ex)
            {
                return Fail(ExecutionFailed, sql, ex);
            }
        }

        private bool Fail(DatabaseManagerEventHandler handler, string message, Exception ex)
        {
            // Always returns false, so callers can write return Fail(...) or ok &= ...; the event
            // is raised only when it has subscribers.
            handler?.Invoke(this, new DatabaseManagerEventArgs(message, ex));
            return false;
        }

        private static string CreateTableStatement(DataTable table)
        {
            StringBuilder sql = new StringBuilder("CREATE TABLE [" + table.TableName + "] (");
            sql.Append(string.Join(", ", table.Columns.Cast<DataColumn>().Select(ColumnDefinition)));
            if (table.PrimaryKey.Length > 0)
                sql.Append(", PRIMARY KEY (" + string.Join(", ", table.PrimaryKey.Select(c => "[" + c.ColumnName + "]")) + ")");
            return sql.Append(")").ToString();
        }

        private static string ColumnDefinition(DataColumn column)
        {
            string definition = "[" + column.ColumnName + "] " + SqlType(column);
            // The identity always starts at 1 and steps by 1, whatever AutoIncrementSeed and
            // AutoIncrementStep hold.
            if (column.AutoIncrement)
                definition += " IDENTITY(1,1)";
            // An identity column is NOT NULL even when AllowDBNull is true.
            definition += column.AllowDBNull && !column.AutoIncrement ? " NULL" : " NOT NULL";
            // Both DBNull and null mean no default; an int column Qty that allows nulls and
            // defaults to 5 gives [Qty] int NULL DEFAULT 5.
            if (column.DefaultValue != DBNull.Value && column.DefaultValue != null)
                definition += " DEFAULT " + SqlLiteral(column.DefaultValue);
            return definition;
        }

        private static string SqlType(DataColumn column)
        {
            switch (Type.GetTypeCode(column.DataType))
            {
                case TypeCode.Int32: return "int";
                case TypeCode.Int64: return "bigint";
                case TypeCode.Int16: return "smallint";
                case TypeCode.Byte: return "tinyint";
                case TypeCode.Boolean: return "bit";
                case TypeCode.Decimal: return "decimal(18, 4)";
                case TypeCode.Double: return "float";
                case TypeCode.Single: return "real";
                case TypeCode.DateTime: return "datetime";
                // A MaxLength from 1 to 4000 is kept; the unset value -1, or anything above 4000,
                // becomes nvarchar(max), because nvarchar(n) goes no higher than 4000.
                case TypeCode.String: return column.MaxLength > 0 && column.MaxLength <= 4000 ? "nvarchar(" + column.MaxLength + ")" : "nvarchar(max)";
            }
            // Guid has no TypeCode of its own, so it is checked after the switch; every other
            // type, byte arrays and Char included, becomes varbinary(max).
            if (column.DataType == typeof(Guid))
                return "uniqueidentifier";
            return "varbinary(max)";
        }

        private static string SqlLiteral(object value)
        {
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is string)
                return "N'" + ((string)value).Replace("'", "''") + "'";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            // The invariant culture keeps a decimal point, so 2.5 is never written as 2,5.
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
