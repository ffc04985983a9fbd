/*
 * Tests of start-up and logon: the quick setup's logon handed to the login form, a wrong password
 * refused, a database without a Users table, the saved connections list and the handler for
 * unhandled UI-thread errors. DBAccess.ConnectionString is static state shared by every test, so
 * each test first sets it, through TestDatabase.Prepare or directly. Modal forms are driven
 * through Dialogs. Fill sets the named controls and presses a result. Answer runs an action,
 * answers each modal form through a callback and returns the texts of the message boxes shown.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using Xunit;

namespace Weighing_System.Tests
{
    public class StartTests
    {
        [Fact]
        public void QuickSetupHandsTheOneUsersLogonToTheLogin()
        {
            TestDatabase.Prepare();
            QuickSetup setup = new QuickSetup();
            List<string> messages = new List<string>();
            // Only txtPassword is filled before OK; the empty message list shows that the setup
            // closed without showing any message box.
            Assert.Equal(DialogResult.OK, Dialogs.Fill(setup, new Dictionary<string, string> { { "txtPassword", "admin" } }, DialogResult.OK, messages));
            Assert.Empty(messages);

            Login login = new Login("default");
            // SetLogon fills in the name and password the setup produced, so ShowDialog logs on by
            // itself; any other modal form would be cancelled, so OK means the logon succeeded.
            login.SetLogon(setup.UserName, setup.Password);
            DialogResult result = DialogResult.None;
            Dialogs.Answer(() => result = login.ShowDialog(), form => DialogResult.Cancel);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("admin", login.User.Name);
        }

        [Fact]
        public void LoginRefusesAWrongPassword()
        {
            TestDatabase.Prepare();
            List<string> messages = new List<string>();
            Login login = new Login("default");
            // OK with a bad password ends the dialog with Cancel and exactly one message box, and
            // leaves User unset.
            Assert.Equal(DialogResult.Cancel, Dialogs.Fill(login, new Dictionary<string, string> { { "txtUserName", "admin" }, { "txtPassword", "wrong" } }, DialogResult.OK, messages));
            Assert.Equal("The user name or the password is wrong.", messages.Single());
            Assert.Null(login.User);
        }

        [Fact]
        public void LoginOnADatabaseWithoutUsersGivesTheServersError()
        {
            // The connection is pointed at a database where the Users table is missing, which the
            // next assertion proves before the login is tried.
            DBAccess.ConnectionString = TestDatabase.ConnectionString("");
            Assert.Throws<SqlException>(() => DBAccess.GetCount("Users", string.Empty));
            Login login = new Login("default");
            login.SetLogon("x", "y");
            // CheckLogon is a private instance method, so it is reached by reflection. Invoke
            // wraps whatever it throws in TargetInvocationException, hence the unwrapping through
            // InnerException.
            MethodInfo check = typeof(Login).GetMethod("CheckLogon", BindingFlags.Instance | BindingFlags.NonPublic);
            Exception error = Assert.Throws<TargetInvocationException>(() => check.Invoke(login, null)).InnerException;
            Assert.Equal("Invalid object name 'Users'.", Assert.IsType<SqlException>(error).Errors[0].Message);
        }

        [Fact]
        public void ConnectionsWindowListsTheSavedConnections()
        {
            // The two saved entries must come back in the order they were written, Scale before
            // Office.
            DBConnectionStringSetting.UpdateConnectionSettings(new List<DBConnectionStringSetting>
            {
                new DBConnectionStringSetting(new System.Configuration.ConnectionStringSettings("Scale", "SERVER=srv1;UID=sa;PWD=pw;Initial Catalog=A", DBConnectionStringSetting.DefaultProvider)),
                new DBConnectionStringSetting(new System.Configuration.ConnectionStringSettings("Office", "SERVER=srv2;UID=sa;PWD=pw;Initial Catalog=B", DBConnectionStringSetting.DefaultProvider))
            });
            ManageConnections window = new ManageConnections(Properties.Settings.Default.WSConnectivity);
            ListView list = (ListView)window.Controls.Find("lvConnections", true)[0];
            Assert.Equal(new[] { "Scale", "Office" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
        }

        [Fact]
        public void UnhandledErrorOnTheUIThreadIsLoggedAndShown()
        {
            TestDatabase.Prepare();
            // The handler is private and static, so Invoke gets a null target and a null sender.
            MethodInfo handler = typeof(Program).GetMethod("Application_ThreadException", BindingFlags.Static | BindingFlags.NonPublic);
            // Message boxes are answered OK and their texts collected; any other form gets None
            // and stays open.
            List<string> messages = Dialogs.Answer(() => handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(new InvalidOperationException("scale lost")) }),
                form => Dialogs.IsMessageBox(form) ? DialogResult.OK : DialogResult.None);

            Assert.Contains("scale lost", messages.Single());
            // Besides being shown, the error is written to Events under the title 'Unhandled
            // exception' with the message in its text.
            Assert.Equal(1, DBAccess.GetCount("Events", "Title = 'Unhandled exception' AND Text LIKE '%scale lost%'"));
        }
    }
}
