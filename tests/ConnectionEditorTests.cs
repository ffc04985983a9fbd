/*
 * Drives the connection string editor through the Dialogs helper, which the tests give the values
 * for the named fields and the answer for any message box, and from which they collect the message
 * texts and the dialog result. The tests check what each outcome leaves in the saved connections:
 * a reachable existing database is stored under the typed name, while a missing database or an
 * unreachable server ends in Cancel. Reset and Delete act on the setting the editor was opened
 * with.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Weighing_System.Tests
{
    public class ConnectionEditorTests
    {
        private static List<string> EnterConnection(string name, string server, string database, DialogResult messageAnswer, out DialogResult result)
        {
            List<string> messages = new List<string>();
            // The user ID and password are the same in every test; only the name, server and
            // database vary.
            result = Dialogs.Fill(new ConnectionStringEditor(new DBConnectionStringSetting()), new Dictionary<string, string>
            {
                { "txtName", name }, { "txtUserID", "sa" }, { "txtPassword", "pw" }, { "txtServer", server }, { "cboDatabase", database }
            }, messageAnswer, messages);
            return messages;
        }

        [Fact]
        public void OkOnAnExistingDatabaseSavesTheConnection()
        {
            // Clearing the stored connections keeps settings from earlier tests out of the lookups
            // and the empty-list check.
            Properties.Settings.Default.DBConnection = string.Empty;
            // The database name is taken from the connection string that TestDatabase.Prepare
            // returns, so the editor is pointed at a database that exists.
            string database = new System.Data.SqlClient.SqlConnectionStringBuilder(TestDatabase.Prepare()).InitialCatalog;
            DialogResult result;
            List<string> messages = EnterConnection("Scale", "127.0.0.1,14330", database, DialogResult.OK, out result);

            Assert.Empty(messages);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(database, DBConnectionStringSetting.SettingNamed("Scale").InitialCatalog);
        }

        [Fact]
        public void GeneratingADatabaseIsRefusedByTheLicenceRegistration()
        {
            Properties.Settings.Default.DBConnection = string.Empty;
            DialogResult result;
            // The database does not exist, and every message box is answered No.
            List<string> messages = EnterConnection("New", "127.0.0.1,14330", "NoSuchDatabase", DialogResult.No, out result);

            // The connection failure is reported first and the registration refusal second; since
            // no connection is saved, AllConnections stays empty after the clearing above.
            Assert.StartsWith("Failed to connect to the database", messages[0]);
            Assert.StartsWith("No contact with registration server", messages[1]);
            Assert.Equal(DialogResult.Cancel, result);
            Assert.Empty(DBConnectionStringSetting.AllConnections());
        }

        [Fact]
        public void WrongServerGivesTheDialogsFailureMessage()
        {
            Properties.Settings.Default.DBConnection = string.Empty;
            DialogResult result;
            // The test expects nothing to listen on port 1 of the local machine, so the only
            // message is the connection failure.
            List<string> messages = EnterConnection("Bad", "127.0.0.1,1", "Weighing", DialogResult.OK, out result);

            Assert.StartsWith("Failed to connect to the database", messages.Single());
            Assert.Equal(DialogResult.Cancel, result);
        }

        [Fact]
        public void ResetRestoresAndDeleteRemovesTheEditedConnection()
        {
            List<DBConnectionStringSetting> saved = new List<DBConnectionStringSetting>
            {
                new DBConnectionStringSetting(new System.Configuration.ConnectionStringSettings("Scale", "SERVER=srv1;UID=sa;PWD=pw;Initial Catalog=A", DBConnectionStringSetting.DefaultProvider)),
                new DBConnectionStringSetting(new System.Configuration.ConnectionStringSettings("Office", "SERVER=srv2;UID=sa;PWD=pw;Initial Catalog=B", DBConnectionStringSetting.DefaultProvider))
            };
            // Two saved connections let the later Delete be checked by which one remains.
            DBConnectionStringSetting.UpdateConnectionSettings(saved);
            ConnectionStringEditor editor = new ConnectionStringEditor(DBConnectionStringSetting.SettingNamed("Scale"));
            DialogResult result = DialogResult.None;
            int step = 0;
            string serverAfterReset = null;
            // The callback runs while the dialog is open and may run more than once; step limits
            // the edits to its first run.
            Dialogs.Answer(() => result = editor.ShowDialog(), form =>
            {
                TextBox server = Dialogs.Field<TextBox>(editor, "txtServer");
                if (step == 0)
                {
                    server.Text = "other";
                    // Reset puts back the saved server srv1 over the typed "other", which
                    // serverAfterReset records.
                    Dialogs.Field<Button>(editor, "btnReset").PerformClick();
                    serverAfterReset = server.Text;
                    server.Text = "edited";
                    // Delete removes Scale from the saved connections, leaving only Office, and
                    // the dialog's result becomes Abort.
                    Dialogs.Field<Button>(editor, "btnDelete").PerformClick();
                }
                step++;
                return DialogResult.None;
            });

            Assert.Equal("srv1", serverAfterReset);
            Assert.Equal(DialogResult.Abort, result);
            Assert.Equal("Office", DBConnectionStringSetting.AllConnections().Single().Name);
        }
    }
}
