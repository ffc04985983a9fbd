/*
 * Checks the database layer against SQL Server. Most tests first call TestDatabase.Prepare and
 * then work through the static DBAccess and Engine, so they rely on Prepare leaving those pointed
 * at the prepared database, as DatabasesAreListed shows by reading DBAccess.ConnectionString.
 * DatabaseManager.Validate is checked for what it builds, adds back and reports through its
 * ExecutionFailed and ValidationFailed events.
 */
using System.Configuration;
using System.Linq;
using System.Data.SqlClient;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.DDL;
using Xunit;

namespace Weighing_System.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void NewDatabaseGetsTablesAndSeedRowsOnceOnly()
        {
            string connectionString = TestDatabase.Prepare();
            // Validating a database that is already set up must not seed it again, so each count
            // stays at one.
            Assert.True(TestDatabase.Manager().Validate(new ConnectionStringSettings("default", connectionString, "System.Data.SqlClient")));

            Assert.Equal(1, DBAccess.GetCount("Users", string.Empty));
            Assert.Equal(1, DBAccess.GetCount("Departments", string.Empty));
            User admin = new User();
            admin.Read(1);
            Assert.Equal("admin", admin.Name);
            Assert.True(admin.Profile.IsAdministrator);
        }

        [Fact]
        public void MissingColumnIsAddedAndFailedStatementIsReported()
        {
            string connectionString = TestDatabase.Prepare();
            // Dropping a column leaves a gap in the schema that Validate has to fill.
            Engine.ExtecuteSQLReturnResult("ALTER TABLE Users DROP COLUMN Password");
            DatabaseManager manager = TestDatabase.Manager();
            string failed = null;
            // The handler records the text of the failing statement.
            manager.ExecutionFailed += (s, e) => failed = e.Message;
            Assert.True(manager.Validate(new ConnectionStringSettings("default", connectionString, "System.Data.SqlClient")));
            Assert.Null(failed);
            // The column comes back empty for the existing admin row, so that row counts as
            // Password IS NULL.
            Assert.Equal(1, DBAccess.GetCount("Users", "Password IS NULL"));

            // A new temp folder holding one script that selects from a missing table makes
            // Validate fail.
            manager.SQLStatementPath = System.IO.Path.GetTempPath() + "wsbad" + System.Guid.NewGuid().ToString("N");
            System.IO.Directory.CreateDirectory(manager.SQLStatementPath);
            System.IO.File.WriteAllText(System.IO.Path.Combine(manager.SQLStatementPath, "bad.sql"), "SELECT * FROM NoSuchTable");
            // The failing run returns false and names the statement through ExecutionFailed.
            Assert.False(manager.Validate(new ConnectionStringSettings("default", connectionString, "System.Data.SqlClient")));
            Assert.Equal("SELECT * FROM NoSuchTable", failed);
        }

        [Fact]
        public void WrongServerFailsValidation()
        {
            DatabaseManager manager = TestDatabase.Manager();
            string message = null;
            manager.ValidationFailed += (s, e) => message = e.Message;
            // Connect Timeout=2 makes the failed connection give up after two seconds.
            Assert.False(manager.Validate(new ConnectionStringSettings("default", "SERVER=127.0.0.1,1;UID=sa;PWD=pw;Initial Catalog=X;Connect Timeout=2", "System.Data.SqlClient")));
            Assert.NotNull(message);
        }

        [Fact]
        public void DatabasesAreListed()
        {
            TestDatabase.Prepare();
            using (SqlConnection connection = new SqlConnection(TestDatabase.ConnectionString("master")))
                Assert.Contains(DatabaseManager.GetDatabaseSchema(connection, SQLServerSchemaCollection.Databases).Rows.Cast<System.Data.DataRow>(),
                    r => r["database_name"].ToString() == new SqlConnectionStringBuilder(DBAccess.ConnectionString).InitialCatalog);
        }

        [Fact]
        public void AppSettingIsReadInItsOwnScopeOnly()
        {
            TestDatabase.Prepare();
            User admin = new User();
            admin.Read(1);
            // The first read of a setting that was never written comes back as new, with the
            // default true stored as "True".
            AppSetting setting = DBAccess.GetAppSetting("ShowWelcomeScreen", true, null, null, admin);
            Assert.True(setting.IsNew);
            Assert.Equal("True", setting.Value);
            setting.Value = "False";
            setting.Write();

            Assert.Equal("False", DBAccess.GetAppSetting("ShowWelcomeScreen", true, null, null, admin).Value);
            // With no user, or with the machine name OTHERPC, the same name gives a new setting,
            // so the value written above belongs only to admin and to the scope used when no
            // machine name is passed.
            Assert.True(DBAccess.GetAppSetting("ShowWelcomeScreen", true, null, null, null).IsNew);
            Assert.True(DBAccess.GetAppSetting("ShowWelcomeScreen", true, null, null, admin, "OTHERPC").IsNew);
        }

        [Fact]
        public void CollectionReadsRowsByCriteriaAndRefNoCountsOn()
        {
            TestDatabase.Prepare();
            Department first = new Department();
            first.Read(1);
            // The new department copies the seeded department's company, so both match the
            // criteria below.
            Department second = new Department { Name = "Yard", Company = first.Company };
            second.Write();

            // Name DESC puts Yard first; the test relies on the seeded department's name sorting
            // before it.
            GenericCollection departments = new GenericCollection("Departments") { Criteria = "CompanyID = " + first.Company.ID, OrderBy = "Name DESC" };
            departments.ReadCollection();
            Assert.Equal(2, departments.Count);
            Assert.Equal("Yard", ((Department)departments[0]).Name);
            // After the seeded department and Yard, the company's next reference number for
            // Departments is expected to be 2.
            Assert.Equal(2, DBAccess.GetNextRefNo("Departments", first.Company));
        }
    }
}
