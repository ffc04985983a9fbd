using System;
using System.Configuration;
using System.IO;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DDL;
using Xunit;

namespace Weighing_System.Tests
{
    /// <summary>
    /// Databases on the SQL Server stand-in that tests/run starts on 127.0.0.1:14330, prepared
    /// through DatabaseManager from the program's own DBStructure.xsd and SQL statement files.
    /// </summary>
    internal static class TestDatabase
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(TestDatabase).Assembly.Location);

        public static string ConnectionString(string database)
        {
            return "SERVER=127.0.0.1,14330;UID=sa;PWD=pw;Initial Catalog=" + database;
        }

        public static DatabaseManager Manager()
        {
            return new DatabaseManager { DatabaseStructureFile = Path.Combine(Folder, "DBStructure.xsd"), SQLStatementPath = Folder };
        }

        /// <summary>A new database with a unique name, made current for the business objects.</summary>
        public static string Prepare()
        {
            string connectionString = ConnectionString("T" + Guid.NewGuid().ToString("N"));
            Assert.True(Manager().Validate(new ConnectionStringSettings("default", connectionString, "System.Data.SqlClient")));
            DBAccess.ConnectionString = connectionString;
            DBAccess.UseCachedAppSettings = false;
            return connectionString;
        }
    }
}
