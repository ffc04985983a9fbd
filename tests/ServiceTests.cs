/*
 * Tests the weighing program's calls to services and programs outside it: saving a connection and
 * logging in through the web service, checking for updates against release folders, launching
 * outside programs, exporting and syncing tickets, printing to terminals over TCP, and mailing
 * errors over SMTP. The tests drive the program's own windows, and they reach its non-public
 * methods by reflection. Every dialog is answered through a Dialogs.Answer callback. Each test
 * starts from TestDatabase.Prepare, and a test that changes shared settings restores them in a
 * finally block. Outside effects are observed by polling with WaitFor, which reads a log file, a
 * web address or the mailbox folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.RemoteOrders;
using Xunit;

namespace Weighing_System.Tests
{
    /// <summary>
    /// The jobs that reach other services and programs, through the stand-ins that tests/run starts:
    /// the web services on 127.0.0.1:8733 (their folder in SERVICES_DATA) and SMTP on 127.0.0.1:2525
    /// (mails in MAILBOX).
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Read once when the class loads. The update tests build release folders under this path,
        /// so if SERVICES_DATA is unset, Path.Combine throws ArgumentNullException in those tests.
        /// </summary>
        private static readonly string Services = Environment.GetEnvironmentVariable("SERVICES_DATA");
        /// <summary>
        /// This log sits beside the test assembly, where RunOutsidePrograms deletes and then reads
        /// it. The browser test reads its own log in the working folder instead.
        /// </summary>
        private static readonly string OutsideProgramsLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outside-programs.log");

        /// <summary>
        /// Shortcut over Dialogs.Field, used to reach the main window's non-public menu items and
        /// buttons by their field names.
        /// </summary>
        private static T Member<T>(object owner, string name)
        {
            return Dialogs.Field<T>(owner, name);
        }

        /// <summary>Waits up to 10 s for the text that read gives to hold what.</summary>
        private static string WaitFor(Func<string> read, string what)
        {
            // The text starts empty, so the loop always runs at least once. When all 100 rounds
            // pass, the last text read is returned even if it lacks what, so the caller's assert
            // shows what actually arrived.
            string text = string.Empty;
            for (int i = 0; i < 100 && !text.Contains(what); i++)
            {
                Thread.Sleep(100);
                // Pumps the message loop, so work the program has posted to the UI thread keeps
                // moving while the test waits.
                Application.DoEvents();
                // A read that fails, such as a file not yet written or a service not yet
                // answering, is swallowed and tried again on the next round.
                try
                {
                    text = read();
                }
                catch (Exception) { }
            }
            return text;
        }

        /// <summary>
        /// What the outside programs' stand-ins beside the program (tests/run puts them beside the
        /// runner) were asked while the action ran.
        /// </summary>
        private static string RunOutsidePrograms(Action action)
        {
            // The old log is deleted first, so lines left by an earlier test are not taken for
            // this one. File.Delete does nothing when the file is missing.
            File.Delete(OutsideProgramsLog);
            action();
            // Waits for the first line break, which marks one complete logged call. If the action
            // launches nothing, the timeout returns an empty or partial string.
            return WaitFor(() => File.ReadAllText(OutsideProgramsLog), Environment.NewLine);
        }

        [Fact]
        public void ManageConnectionsSavesToTheServiceAndTheWebServiceLoginStartsWithIt()
        {
            // Only the database name is kept from the prepared connection string. It is typed into
            // the editor and compared again after login.
            string database = new System.Data.SqlClient.SqlConnectionStringBuilder(TestDatabase.Prepare()).InitialCatalog;
            // UseWS switches the program to the web-service login. The finally block turns it off
            // again so later tests connect directly.
            Properties.Settings.Default.UseWS = true;
            try
            {
                ManageConnections window = new ManageConnections(Properties.Settings.Default.WSConnectivity);
                bool added = false, filled = false;
                // The callback sees each form as it appears. First comes the window itself, where
                // Add is clicked once. Next the connection editor is filled and confirmed once.
                // Then the window is seen again and is closed with OK, but only after the editor
                // was filled. The added and filled flags stop each step from repeating when a form
                // is seen again.
                Dialogs.Answer(() => window.ShowDialog(), form =>
                {
                    if (form == window && !added)
                    {
                        added = true;
                        // BeginInvoke queues the click, so it runs on the UI thread after the
                        // callback returns rather than inside it.
                        window.BeginInvoke(new Action(((Button)window.Controls.Find("btnAdd", true)[0]).PerformClick));
                    }
                    else if (form is ConnectionStringEditor && !filled)
                    {
                        filled = true;
                        // The server is given as host,port, the SQL Server form for a non-default
                        // port, here 14330.
                        foreach (KeyValuePair<string, string> text in new Dictionary<string, string> { { "txtName", "Remote" }, { "txtUserID", "sa" }, { "txtPassword", "pw" }, { "txtServer", "127.0.0.1,14330" }, { "cboDatabase", database } })
                            form.Controls.Find(text.Key, true)[0].Text = text.Value;
                        form.BeginInvoke(new Action(((Button)form.Controls.Find("btnOK", true)[0]).PerformClick));
                    }
                    else if (form == window && filled)
                        return DialogResult.OK;
                    return DialogResult.None;
                });
                // Single fails if the save added no entry or more than one.
                Assert.Equal("Remote", ((ListView)window.Controls.Find("lvConnections", true)[0]).Items.Cast<ListViewItem>().Single().Text);

                // The connection string is cleared, so the value checked after login can only have
                // come from the web-service login.
                DBAccess.ConnectionString = null;
                EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);
                bool loggedIn = false;
                // DoWSLogin is private static, so it is found by reflection, and it must return
                // true. The callback fills and confirms the Login form once, then closes the
                // MainForm as soon as it appears.
                Dialogs.Answer(() => Assert.True((bool)typeof(Program).GetMethod("DoWSLogin", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null)), form =>
                {
                    if (form is Login && !loggedIn)
                    {
                        loggedIn = true;
                        form.Controls.Find("txtUserName", true)[0].Text = "admin";
                        form.Controls.Find("txtPassword", true)[0].Text = "admin";
                        form.BeginInvoke(new Action(((Button)form.Controls.Find("btnOK", true)[0]).PerformClick));
                    }
                    else if (form is MainForm)
                        form.Close();
                    return DialogResult.None;
                });
                // All four results must come from the saved Remote connection: its database, the
                // admin user, its name and the service address on port 8733.
                Assert.Equal(database, new System.Data.SqlClient.SqlConnectionStringBuilder(DBAccess.ConnectionString).InitialCatalog);
                Assert.Equal("admin", EDLibrary.CurrentUser.Name);
                Assert.Equal("Remote", Engine.EngineInformation.ConnectionName);
                Assert.Equal("http://127.0.0.1:8733", DBAccess.WebServiceAddrress);
            }
            finally
            {
                Properties.Settings.Default.UseWS = false;
                // The engine's web service address is cleared so the address set during this login
                // does not carry over into later tests.
                Engine.EngineInformation.WebServiceAddress = null;
            }
        }

        [Fact]
        public void UpdateAvailableOffersOnlyANewerVersion()
        {
            Directory.CreateDirectory(Path.Combine(Services, "Updates", "Rules", "1.9.0.0"));
            Directory.CreateDirectory(Path.Combine(Services, "Updates", "Rules", "1.10.0.0"));
            string url = Properties.Settings.Default.WSUpdates + "/Rules";

            Assert.Equal("1.10.0.0", EDLibrary.UpdateAvailable(url, "1.9.5.0"));
            Assert.Equal(string.Empty, EDLibrary.UpdateAvailable(url, "1.10.0.0"));
            Assert.Equal(string.Empty, EDLibrary.UpdateAvailable(url, "2.0.0.0"));
            // For a product with no folder on the service, the request fails and the WebException
            // reaches the caller.
            Assert.Throws<WebException>(() => EDLibrary.UpdateAvailable(Properties.Settings.Default.WSUpdates + "/NoSuchProduct", "1.0.0.0"));
        }

        [Fact]
        public void UpdateCheckAtStartShowsTheNewerVersionAndYesStartsTheUpdater()
        {
            TestDatabase.Prepare();
            DBAccess.GetAppSetting("AutoUpdateSoftware", 0, null, null, null).Write();
            // The release folder is deleted in finally, so later update checks do not find it.
            string release = Path.Combine(Services, "Updates", "DesktopUS", "99.1.0.0");
            Directory.CreateDirectory(release);
            try
            {
                string shown = null;
                // DoUpdatesThread is invoked by reflection on a new MainForm. The dialog it shows
                // reports the version in lblVersion and is answered Yes, and the launch that
                // follows is read from the outside programs log.
                string asked = RunOutsidePrograms(() => Dialogs.Answer(() => typeof(MainForm).GetMethod("DoUpdatesThread", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new MainForm(), null), form =>
                {
                    shown = form.Controls.Find("lblVersion", true)[0].Text;
                    return DialogResult.Yes;
                }));
                Assert.Contains("99.1.0.0", shown);
                // The logged line is the program name and a space, then its arguments, which must
                // include the DesktopUS updates address.
                Assert.StartsWith("TelreTia.Common.Updater.exe ", asked);
                Assert.Contains(Properties.Settings.Default.WSUpdates + "/DesktopUS", asked);
            }
            finally
            {
                Directory.Delete(release);
            }
        }

        [Fact]
        public void SynchroniseWithCentralDatabaseRunsTheReplicationProgram()
        {
            TestDatabase.Prepare();
            // The menu item's PerformClick is passed as the action, so the click happens between
            // clearing the log and reading it. The expected line is in lower case, with the
            // arguments all and v.
            using (MainForm form = MainWindowTests.Open(1))
                Assert.Contains("telretia.common.replication.exe all v" + Environment.NewLine, RunOutsidePrograms(Member<ToolStripMenuItem>(form, "syncronizeWithCetralDatabaseToolStripMenuItem").PerformClick));
        }

        [Fact]
        public void WebReportsOpensTheReportsAddressForTheUserInTheBrowser()
        {
            TestDatabase.Prepare();
            Engine.ExtecuteSQLReturnResult("INSERT INTO AppSettings (Name, Value, CompanyID, RecordDeleted) VALUES ('ReportsURL', 'http://127.0.0.1:1/reports', 1, 0)");
            // The browser is started by bare name, so from the working folder, which the runner makes the tests' folder.
            string log = Path.Combine(Environment.CurrentDirectory, "outside-programs.log");
            // Cleared first so only this test's launch is read.
            File.Delete(log);
            using (MainForm form = MainWindowTests.Open(1))
            {
                // Every dialog shown by the click is answered OK.
                Dialogs.Answer(Member<ToolStripMenuItem>(form, "tsbWebReports").PerformClick, f => DialogResult.OK);
                // The expected address is the ReportsURL setting inserted above, with the
                // logged-in user admin appended as the user query parameter.
                Assert.Equal("IExplore.exe http://127.0.0.1:1/reports?user=admin" + Environment.NewLine,
                    WaitFor(() => File.ReadAllText(log), Environment.NewLine));
            }
        }

        [Fact]
        public void FinishedTicketIsSentToTheSyncServiceOfTheCompany()
        {
            TicketTests.PrepareWithRegisters();
            // A new GUID path on each run keeps orders posted by earlier runs from matching.
            string address = "http://127.0.0.1:8733/iW8/" + Guid.NewGuid().ToString("N");
            // The UPDATE has no WHERE, so every company row gets the interval 5 and this address.
            Engine.ExtecuteSQLReturnResult("UPDATE Companies SET iW8_SyncInterval = 5, iW8_SyncAddress = '" + address + "'");
            DBAccess.GetAppSetting("TelretiaSyncEnabled", true, null, new Department { ID = 1 }, null).Write();
            using (MainForm form = MainWindowTests.Open(1))
            {
                TicketTests.StartTicket(form);
                TicketTests.Weigh("btnSecondWeighing", 4560);
                Member<ToolStripButton>(form, "tsbCloseOrder").PerformClick();
                // Polls the address until the body holds a closing Orders tag, which shows the
                // whole batch arrived.
                string received = WaitFor(() => new WebClient().DownloadString(address), "</Orders>");
                Assert.Contains("<VehicleRegNo>AB123</VehicleRegNo>", received);
                // The company's last synced order ID becomes 1, the only ticket, which records how
                // far the sync has gone.
                Assert.Equal("1", DBAccess.GetAppSetting("iW8_LastSyncedOrderID", 0, BOLibrary.CurrentCompany, null, null).Value);
            }
        }

        [Fact]
        public void ManualExportExportsTheFinishedTicketWhichThenCannotBeUnfinished()
        {
            TicketTests.PrepareWithRegisters();
            // Manual export is set on every department, so closing the ticket must write its
            // ExternalOrders row.
            Engine.ExtecuteSQLReturnResult("UPDATE Departments SET ExportType = " + (int)ExportTypes.Manual);
            using (MainForm form = MainWindowTests.Open(1))
            {
                TicketTests.StartTicket(form);
                TicketTests.Weigh("btnSecondWeighing", 4560);
                Member<ToolStripButton>(form, "tsbCloseOrder").PerformClick();
                // The row ties OrderID 1 and RefNo 1 to the vehicle registration AB123.
                Assert.Equal(1, DBAccess.GetCount("ExternalOrders", "OrderID = 1 AND RefNo = 1 AND Name = 'AB123'"));

                Member<ToolStripButton>(form, "tsbOrders").PerformClick();
                // Opens the selected order in the orders view, so the open button then acts on it.
                EDLibrary.MainDockManager.Contents.OfType<Form>().SelectMany(c => c.Controls.OfType<SelectorControl>()).Single(s => s.Editor == Editors.OrdersView).EditObject();
                // Opening the exported order gives exactly one refusal message, and the count that
                // follows shows the order is still Finished.
                Assert.Equal("Order already exported!", Dialogs.Answer(Member<ToolStripButton>(form, "tsbOpenOrder").PerformClick, f => DialogResult.OK).Single());
                Assert.Equal(1, DBAccess.GetCount("Orders", "Status = " + (int)OrderStatuses.Finished));
            }
        }

        [Fact]
        public void ExportTakesOnlyAFinishedWeighingOnceAndADeletedExportFreesIt()
        {
            TestDatabase.Prepare();
            // The order starts as Ready_To_Finish, which EndWeighing must not export.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Orders (Status, DepRunningNo, VehicleRegNo, DepartmentID, RecordDeleted) VALUES (" + (int)OrderStatuses.Ready_To_Finish + ", 7, 'AB123', 1, 0)");
            Order order = new Order();
            order.Read(1);
            RemoteOrder export = new RemoteOrder();

            // Trace: at Ready_To_Finish nothing is exported and editing is allowed. Once the
            // status is Finished, the first EndWeighing exports and locks editing, and a second
            // call exports nothing, leaving exactly one row.
            Assert.False(export.EndWeighing(order));
            Assert.True(export.CanEditWeighing(order));
            order.Status = OrderStatuses.Finished;
            Assert.True(export.EndWeighing(order));
            Assert.False(export.CanEditWeighing(order));
            Assert.False(export.EndWeighing(order));
            Assert.Equal(1, DBAccess.GetCount("ExternalOrders", string.Empty));

            // Marking the export deleted frees the order for editing again. A new unsaved Order
            // also counts as editable.
            Engine.ExtecuteSQLReturnResult("UPDATE ExternalOrders SET RecordDeleted = 1");
            Assert.True(export.CanEditWeighing(order));
            Assert.True(export.CanEditWeighing(new Order()));
        }

        [Fact]
        public void PrintingToATerminalIdSendsTheTicketToTheTerminals()
        {
            TestDatabase.Prepare();
            // Port 0 lets the system pick a free port, and the real port is read back from
            // LocalEndpoint for the Terminals setting.
            TcpListener terminal = new TcpListener(IPAddress.Loopback, 0);
            terminal.Start();
            try
            {
                string id = Guid.NewGuid().ToString();
                DBAccess.GetAppSetting("Terminals", "127.0.0.1:" + ((IPEndPoint)terminal.LocalEndpoint).Port, null, null, null).Write();
                // ClientPrinterName for department 1 holds a fresh GUID, and that same GUID must
                // lead the message the terminal receives.
                DBAccess.GetAppSetting("ClientPrinterName", id, null, new Department { ID = 1 }, null).Write();
                Engine.ExtecuteSQLReturnResult("INSERT INTO Orders (Status, DepRunningNo, DepartmentID, RecordDeleted) VALUES (" + (int)OrderStatuses.Finished + ", 1, 1, 0)");
                Order order = new Order();
                order.Read(1);
                using (MainForm form = MainWindowTests.Open(1))
                    typeof(MainForm).GetMethod("PrintOrder", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { order, false });

                // The listener's backlog holds the connection until it is accepted after printing.
                // ReadToEnd waits for the sender to close the stream, so the whole message is
                // compared: the GUID, then 1 (here both the order's ID and its running number),
                // the command, and the end marker.
                using (TcpClient client = terminal.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                    Assert.Equal(id + "|1|PrintOrderToTerminal<EOF>", reader.ReadToEnd());
            }
            finally
            {
                // Stopping the listener in finally frees the port even when an assert fails.
                terminal.Stop();
            }
        }

        [Fact]
        public void UnhandledErrorOnTheUIThreadIsMailed()
        {
            TestDatabase.Prepare();
            // Port 2525 sends error mail to the local SMTP receiver.
            DBAccess.GetAppSetting("ErrorReportSmtpPort", 2525, null, null, null).Write();
            // The GUID makes this error's mail and its Events row unique.
            string error = "scale lost " + Guid.NewGuid();
            MethodInfo handler = typeof(Program).GetMethod("Application_ThreadException", BindingFlags.Static | BindingFlags.NonPublic);
            // Application_ThreadException is called directly with a null sender and the wrapped
            // exception, and its dialog is answered OK.
            Dialogs.Answer(() => handler.Invoke(null, new object[] { null, new ThreadExceptionEventArgs(new InvalidOperationException(error)) }), form => DialogResult.OK);

            // Joins every file in the mailbox's new folder and waits until their text holds this
            // error.
            string mail = WaitFor(() => string.Join("\n", Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("MAILBOX"), "new")).Select(File.ReadAllText)), error);
            Assert.Contains("Subject: W8 unhandled error on UI thread", mail);
            // The error is also logged exactly once in Events.
            Assert.Equal(1, DBAccess.GetCount("Events", "Text LIKE '%" + error + "%'"));
        }
    }
}
