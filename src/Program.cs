/*
 * Starts the weighing desktop application as a single instance per session: a second copy only
 * brings the first copy's window forward and then exits. The first copy clears its local data
 * folder, installs global exception handlers and picks a login path. It logs in through the
 * connectivity web service when the UseWS setting is on, falling back to direct SQL login if that
 * path throws. Each login path may check the database against DBStructure.xsd, shows progress on
 * the shared splash screen and then blocks in Application.Run until the main form closes. Shared
 * state lives in static library members, such as the current user, the splash screen and the
 * connection strings.
 */
namespace Weighing_System
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    using TelreTia.Common.AppManagement;
    using TelreTia.Common.BusinessObjects;
    using TelreTia.Common.DBEngine;
    using TelreTia.Common.DDL;
    using TelreTia.Common.Editors;
    using TelreTia.Common.Settings;

    using DiagnosticsProcess = System.Diagnostics.Process;
    using EventLogEntryType = System.Diagnostics.EventLogEntryType;

    static class Program
    {
        /// <summary>
        /// Static so the named mutex stays open for the whole life of the process. A later instance
        /// therefore finds the name already taken, even though the first instance releases
        /// ownership right after creating it.
        /// </summary>
        private static Mutex mutex;
        /// <summary>
        /// Win32 ShowWindow command that restores a minimized window to its normal size and
        /// position.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Each of these user32 imports returns a nonzero int for success, or for true in the case
        /// of IsIconic.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern int IsIconic(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            //if app is running focus the current instance and exit app
            if (IsAlreadyRunning())
            {
                // The second process does nothing after focusing the first, so it ends without
                // showing any UI.
                SwitchToCurrentInstance();
            }
            else //run the app
            {
                Run();
            }
        }

        /// <summary>
        /// Returns the main window of another process that has the same process name and the same
        /// executable path, or IntPtr.Zero when none qualifies. Processes with no main window are
        /// passed over, so a copy still at its login dialog may not be found.
        /// </summary>
        private static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;
            DiagnosticsProcess DgProcess;

            //Get process
            DgProcess = DiagnosticsProcess.GetCurrentProcess();

            DiagnosticsProcess[] oDgProcesses = DiagnosticsProcess.GetProcessesByName(
              DgProcess.ProcessName);

            foreach (DiagnosticsProcess oDgProcess in oDgProcesses)
            {
                // Skips this process itself, which always appears in its own name list.
                if (oDgProcess.Id != DgProcess.Id)
                {
                    // Another user's copy can't be read, and is not this user's to focus.
                    try
                    {
                        if (oDgProcess.MainModule.FileName == DgProcess.MainModule.FileName)
                        {
                            if (oDgProcess.MainWindowHandle != IntPtr.Zero)
                            {
                                hWnd = oDgProcess.MainWindowHandle;
                                return hWnd;
                            }
                        }
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                    }
                }
            }
            return hWnd;
        }


        /// <summary>
        /// Does nothing when no window was found. A minimized window is restored first, because
        /// bringing it to the foreground alone would leave it on the taskbar.
        /// </summary>
        private static void SwitchToCurrentInstance()
        {
            IntPtr curInstHWND = GetCurrentInstanceWindowHandle();

            if (curInstHWND != IntPtr.Zero)
            {
                if (IsIconic(curInstHWND) != 0)
                {
                    ShowWindow(curInstHWND, SW_RESTORE);
                }

                SetForegroundWindow(curInstHWND);
            }
        }
        /// <summary>
        /// Runs the whole session: setup, login, the main form, and then cleanup after the main
        /// form closes. Any exception that escapes setup or login is shown through ManagerLibrary,
        /// owned by the main window if one exists.
        /// </summary>
        public static void Run()
        {
            try
            {
                try
                {
                    // Clears the per-user local data folder on every start. The Local path is
                    // built by swapping "\Roaming" for "\Local" in the roaming path, for example
                    // ...\AppData\Roaming becomes ...\AppData\Local\Telretia_USA. Any failure,
                    // including a folder that does not exist, is ignored so that start-up
                    // continues.
                    Directory.Delete(Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                            .Replace("\\Roaming", "\\Local"),
                            "Telretia_USA"), true);
                }
                catch (Exception)
                {

                }
                // Both rendering calls must come before the first window, including the splash
                // screen, is created. WinForms also rejects SetUnhandledExceptionMode once
                // controls exist, so the handler setup stays ahead of any UI.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                // The application identity is set in both libraries before the splash screen and
                // the login forms read it.
                EDLibrary.CurrentApplication = TelreTiaApplications.Weighing;
                BOLibrary.CurrentApplication = TelreTiaApps.Weighing;
                EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);
                EDLibrary.SplashScreen.Splash = Properties.Resources.TelreTia_BackGround;

                // Looks for DBStructure.xsd next to the executable. When the file is missing the
                // path is set to null, and ValidateDB then skips structure checks and reports the
                // database as valid.
                AppLibrary.DatabaseStructureFile = (new FileInfo(Assembly.GetExecutingAssembly().Location)).DirectoryName + "\\DBStructure.xsd";
                if (!File.Exists(AppLibrary.DatabaseStructureFile))
                    AppLibrary.DatabaseStructureFile = null;

                //do the login
                if (Properties.Settings.Default.UseWS)
                {
                    // DoWSLogin returns false only when it throws. A cancelled login or a failed
                    // validation still counts as true, so SQL login does not run afterwards.
                    if (!DoWSLogin())
                        DOSQLLogin();
                }
                else
                {
                    DOSQLLogin();                    
                }
                // This runs only after the login method returns, which means after the main form
                // has closed or login was abandoned. datediff in months counts month boundaries
                // crossed, so a row created in January is removed in August (7 > 6) but kept in
                // July. Failures are ignored.
                try
                {
                    Engine.ExtecuteSQLReturnResult("DELETE Events WHERE datediff(m, RecordCreated, getdate()) > 6");
                }
                catch { }
            }
            catch (Exception ex)
            {
                ManagerLibrary.ShowException(EDLibrary.MainDockManager == null ? null : EDLibrary.MainDockManager.FindForm(), ex, true, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name);
            }
        }

        /// <summary>
        /// Direct-database login. It picks the first stored connection, offers quick setup on a new
        /// database, shows the login dialog, validates the structure and then runs the main form.
        /// It returns early without starting the main form when the user cancels any step or
        /// validation fails.
        /// </summary>
        private static void DOSQLLogin()
        {
            bool ValidDB = true;
            string lun = string.Empty;
            string lpw = string.Empty;

            // Closes the splash so the dialogs below are not hidden behind it. Later steps
            // recreate the splash when it has been disposed.
            EDLibrary.SplashScreen.Close();

            try
            {
                //check connection
                System.Collections.Generic.List<DBConnectionStringSetting> dbConnections = DBConnectionStringSetting.AllConnections();

                // With no saved connection the user is asked to create one. Cancelling, or an
                // error while editing, ends the login.
                if (dbConnections.Count == 0)
                {
                    try
                    {
                        ConnectionStringEditor frm = new ConnectionStringEditor(new DBConnectionStringSetting());
                        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            return;
                        else
                            dbConnections = DBConnectionStringSetting.AllConnections();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.ToString());
                        return;
                    }
                }

                if (dbConnections.Count == 0)
                {
                    return;
                }

                // Only the first stored connection is used. Its name is what ValidateDB later
                // looks up again.
                DBAccess.ConnectionString = dbConnections[0].ConnectionString;
                Engine.EngineInformation.ConnectionName = dbConnections[0].Name;

                int userCount = DBAccess.GetCount("Users", string.Empty);
                // A user count of exactly one triggers QuickSetup. The user name and password it
                // returns are preset into the login dialog below.
                if (userCount == 1)
                {
                    QuickSetup frm = new QuickSetup();
                    if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return;
                    lun = frm.UserName;
                    lpw = frm.Password;
                }

            }
            catch { }
            Login flogin = new Login("default");
            if (!string.IsNullOrEmpty(lun) & !string.IsNullOrEmpty(lpw))
            {
                flogin.SetLogon(lun, lpw);
                flogin.DialogResult = DialogResult.OK;
            }

            if (flogin.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Validation only runs when no web service address is set. Without it, ValidateDB
            // would return true at once anyway.
            if (string.IsNullOrEmpty(DBAccess.WebServiceAddrress))
            {
                if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                {
                    EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);
                    EDLibrary.SplashScreen.Splash = Properties.Resources.TelreTia_BackGround;
                }

                EDLibrary.SplashScreen.ShowMessage("Database validation started...");

                // The connection string is saved here and restored after validation, so the
                // session keeps the connection chosen above whatever validation does to it.
                string cs = DBAccess.ConnectionString;
                DateTime start = DateTime.Now;

                ValidDB = ValidateDB(Engine.EngineInformation.ConnectionName);

                double seconds = DateTime.Now.Subtract(start).TotalSeconds;

                // Over one second the elapsed time is shown instead of the result. For example
                // 2.345 s formats as "2.3" and 1234.56 s as "1,234.6", with separators following
                // the current culture.
                if (seconds > 1d)
                    EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                else
                    EDLibrary.SplashScreen.ShowMessage(ValidDB ? "Database validation succeeded" : "Database validation failed");

                EDLibrary.SplashScreen.ShowReplication(Engine.IsReplicationSubscriber);

                System.Threading.Thread.Sleep(1500);
                DBAccess.ConnectionString = cs;
            }

            if (ValidDB)
            {
                // The user is read again by ID from the database instead of taking the login
                // form's object.
                EDLibrary.CurrentUser = new TelreTia.Common.BusinessObjects.User();
                EDLibrary.CurrentUser.Read(flogin.User.ID);

                if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                {
                    EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);
                    EDLibrary.SplashScreen.Splash = Properties.Resources.TelreTia_BackGround;
                }

                EDLibrary.SplashScreen.ShowUser(EDLibrary.CurrentUser.Name);

                SetLibrary.InitializeCultureInfo();
                // Blocks until the main form closes, so control returns to Run only at the end of
                // the session.
                Application.Run(new MainForm());
            }
        }

        /// <summary>
        /// Web-service login. Connection strings come from the connectivity service, and when none
        /// are published the user sets some up first. It returns false only on an exception, which
        /// makes Run fall back to SQL login.
        /// </summary>
        private static bool DoWSLogin()
        {
            bool ValidDB = true;

            try
            {
                using (Connectivity.Connectivity wsConn = new Connectivity.Connectivity())
                {
                    wsConn.Url = Properties.Settings.Default.WSConnectivity;
                    Connectivity.SerializableConnectionString[] scss = wsConn.GetConnectionStrings();
                    // Ends the splash once the service has answered, whether or not it returned
                    // any connections.
                    EDLibrary.SplashScreen.Done();

                    if (scss.Length > 0)
                        ValidDB = true;

                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Properties.Resources.msg_no_connection_available);

                        // With no connections published by the service, the user sets them up
                        // here, and they are read again. The result of ManageConnections is then
                        // replaced by the validation result.
                        ValidDB = ManageConnections();
                        scss = wsConn.GetConnectionStrings();
                        if (scss.Length > 0)
                            DBAccess.ConnectionString = AppLibrary.ConvertToConnectionStringSettingsCollection(scss)[0].ConnectionString;

                        if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                            EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);

                        EDLibrary.SplashScreen.ShowMessage("Database validation started...");

                        DateTime start = DateTime.Now;
                        // The no-argument overload passes an empty name, so in web-service mode
                        // every published connection is validated.
                        ValidDB = ValidateDB();
                        double seconds = DateTime.Now.Subtract(start).TotalSeconds;

                        if (seconds > 1d)
                            EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                        else
                            EDLibrary.SplashScreen.ShowMessage(ValidDB ? "Database validation succeeded" : "Database validation failed");

                        EDLibrary.SplashScreen.ShowReplication(Engine.IsReplicationSubscriber);

                        System.Threading.Thread.Sleep(1000);
                    }

                    // Stores the service base address by lower-casing the URL and dropping the
                    // page name, so "Server/App/Connectivity.asmx" becomes "server/app".
                    Engine.EngineInformation.WebServiceAddress = wsConn.Url.ToLower().Replace("/connectivity.asmx", string.Empty);
                    // The first published connection becomes the session's connection name and
                    // connection string.
                    if (scss.Length > 0)
                        Engine.EngineInformation.ConnectionName = scss[0].Name;
                    if (scss.Length > 0)
                        DBAccess.ConnectionString = AppLibrary.ConvertToConnectionStringSettingsCollection(scss)[0].ConnectionString;

                    if (ValidDB)
                    {
                        if (ValidDB)
                        {
                            if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                                EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);

                            EDLibrary.SplashScreen.ShowMessage("TelreTia is initializing...");
                            
                            Login flogin = new Login("default");
                            EDLibrary.SplashScreen.ShowMessage("TelreTia initialization completed");
                            System.Threading.Thread.Sleep(2000);
                            // The splash is closed before the login dialog so the dialog is not
                            // covered.
                            EDLibrary.SplashScreen.Close();

                            if (flogin.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // Checks DBAccess.WebServiceAddrress, not the EngineInformation
                                // address set above, so whether this validation runs depends on
                                // what that library property holds.
                                if (string.IsNullOrEmpty(DBAccess.WebServiceAddrress))
                                {
                                    if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                                        EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);

                                    EDLibrary.SplashScreen.ShowMessage("Database validation started...");
                                    string cs = DBAccess.ConnectionString;
                                    DateTime start = DateTime.Now;
                                    ValidDB = ValidateDB(Engine.EngineInformation.ConnectionName);
                                    double seconds = DateTime.Now.Subtract(start).TotalSeconds;

                                    if (seconds > 1d)
                                        EDLibrary.SplashScreen.ShowMessage("Database validation completed in " + seconds.ToString("###,##0.0") + " seconds");
                                    else
                                        EDLibrary.SplashScreen.ShowMessage(ValidDB ? "Database validation succeeded" : "Database validation failed");

                                    EDLibrary.SplashScreen.ShowReplication(Engine.IsReplicationSubscriber);
                                    System.Threading.Thread.Sleep(1000);
                                    DBAccess.ConnectionString = cs;
                                }

                                if (ValidDB)
                                {
                                    // Unlike SQL login, the user object from the login form is
                                    // used as is, without reading it again.
                                    EDLibrary.CurrentUser = flogin.User;

                                    if (EDLibrary.SplashScreen == null || EDLibrary.SplashScreen.IsDisposed)
                                        EDLibrary.SplashScreen = new SplashScreen(TelreTiaApplications.Weighing);

                                    EDLibrary.SplashScreen.ShowUser(EDLibrary.CurrentUser.Name);

                                    SetLibrary.InitializeCultureInfo();
                                    // Blocks until the main form closes. DoWSLogin then returns
                                    // true, and Run does not try SQL login.
                                    Application.Run(new MainForm());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the database structure against DBStructure.xsd for the named connection and
        /// returns the result. It is true when a web service address is set or when no structure
        /// file exists. It is false when no matching connection is found or when an exception
        /// occurs, which is shown to the user.
        /// </summary>
        private static bool ValidateDB(string connectionName)
        {
            if (!string.IsNullOrEmpty(DBAccess.WebServiceAddrress))
                return true;

            bool ValidDB = false;

            try
            {
                if (AppLibrary.DatabaseStructureFile != null)
                {
                    DatabaseManager dbm = null;

                    if (Properties.Settings.Default.UseWS)
                    {
                        using (Connectivity.Connectivity wsConn = new Connectivity.Connectivity())
                        {
                            wsConn.Url = Properties.Settings.Default.WSConnectivity;
                            Connectivity.SerializableConnectionString[] scss = wsConn.GetConnectionStrings();

                            if (scss.Length > 0)
                            {
                                // With no name, every published connection goes to
                                // DatabaseManager. With a name, only entries with that exact name
                                // are kept, and their connection strings are decrypted first. If
                                // nothing matches, the collection stays empty.
                                if (string.IsNullOrEmpty(connectionName))
                                    dbm = new DatabaseManager(AppLibrary.ConvertToConnectionStringSettingsCollection(scss));
                                else
                                {
                                    System.Configuration.ConnectionStringSettingsCollection csc = new System.Configuration.ConnectionStringSettingsCollection();
                                    TelreTia.Common.Cryptography.Encryptor dec = new TelreTia.Common.Cryptography.Encryptor();
                                    for (int i = 0; i < scss.Length; i++)
                                        if (scss[i].Name == connectionName)
                                            csc.Add(new System.Configuration.ConnectionStringSettings(scss[i].Name, dec.Decrypt(scss[i].ConnectionString), scss[i].ProviderName));

                                    dbm = new DatabaseManager(csc);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In SQL mode a name with no stored setting leaves dbm null, so the result
                        // stays false.
                        DBConnectionStringSetting cs = DBConnectionStringSetting.SettingNamed(connectionName);

                        if (cs != null)
                        {
                            System.Configuration.ConnectionStringSettingsCollection css = new System.Configuration.ConnectionStringSettingsCollection();
                            css.Add(new System.Configuration.ConnectionStringSettings(cs.Name, cs.ConnectionString, cs.Provider));
                            dbm = new DatabaseManager(css);
                        }
                    }

                    if (dbm != null)
                    {
                        // Failures of both kinds go to the same handler, which shows a message
                        // box. The handlers are static methods, so the new delegates built for -=
                        // compare equal and the subscriptions are removed after Validate returns.
                        dbm.ExecutionFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.ValidationFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.Validated += new DatabaseManagerEventHandler(dbm_Validated);
                        ValidDB = dbm.Validate();

                        dbm.ExecutionFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.ValidationFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                        dbm.Validated -= new DatabaseManagerEventHandler(dbm_Validated);
                    }
                }
                else
                    ValidDB = true;
            }
            catch (Exception ex)
            {
                if (EDLibrary.CurrentUser != null)
                    ManagerLibrary.ShowException(ex, BOLibrary.CurrentDepartment, EDLibrary.CurrentUser.Name);
                else
                    ManagerLibrary.ShowException(EDLibrary.MainDockManager == null ? null : EDLibrary.MainDockManager.FindForm(), ex);
            }

            return ValidDB;
        }

        /// <summary>
        /// Validates with an empty connection name. Its meaning depends on the mode: all published
        /// connections with UseWS, otherwise whatever SettingNamed returns for an empty name.
        /// </summary>
        private static bool ValidateDB()
        {
            return ValidateDB(string.Empty);
        }

        private static void dbm_ExecutionFailed(object sender, DatabaseManagerEventArgs e)
        {
            // Shows the exception's message when one is attached, otherwise the event's own
            // message.
            System.Windows.Forms.MessageBox.Show(e.Exception == null ? e.Message : e.Exception.Message);
        }

        private static void dbm_Validated(object sender, DatabaseManagerEventArgs e)
        {

        }

        /// <summary>
        /// Uses a mutex named after the executable file, under "Local\", so the check only covers
        /// the current session. A renamed copy of the executable gets a different name and can run
        /// alongside. createdNew is false exactly when another process already holds the name open.
        /// </summary>
        private static bool IsAlreadyRunning()
        {
            string location = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo fi = new FileInfo(location);
            string mtxName = fi.Name;

            bool createdNew;

            //Our use of a Named Mutex
            mutex = new Mutex(true, "Local\\" + mtxName, out createdNew);

            // Ownership is released at once, but the handle stays open through the static field,
            // so the name still exists for later instances.
            if (createdNew)
                mutex.ReleaseMutex();

            return (!createdNew);
        }

        /// <summary>
        /// Opens the connection manager. It is modal when there is no main window, and then returns
        /// true only on OK. Inside a running main window it opens modeless and returns false at
        /// once, because Show does not wait.
        /// </summary>
        internal static bool ManageConnections()
        {
            bool ret = false;
            ManageConnections frm = new ManageConnections(Properties.Settings.Default.WSConnectivity);
            frm.DatabaseStructureFile = AppLibrary.DatabaseStructureFile;

            EDLibrary.SplashScreen.Visible = false;
            // Lets the hidden splash repaint away before the manager form appears.
            Application.DoEvents();

            if (EDLibrary.MainDockManager != null)
            {
                // Centres a 700x400 form in the primary working area. A 1920x1040 area gives (610,
                // 320).
                System.Drawing.Point p = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 700) / 2, (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 400) / 2);
                frm.BoundsEx = new System.Drawing.Rectangle(p, new System.Drawing.Size(700, 400));
                frm.Show(EDLibrary.MainDockManager);
            }
            else
                ret = frm.ShowDialog() == DialogResult.OK;

            return ret;
        }

        /// <summary>
        /// Handles exceptions thrown on the UI thread, which SetUnhandledExceptionMode routes here.
        /// Mailing and database logging are wrapped so that their own failures never stop the
        /// prompt. Choosing Cancel ends this thread's message loop, which closes the main form.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                EDLibrary.SendUnhandledExceptionByEmail("W8 unhandled error on UI thread", e.Exception);
                
                ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Error, "Unhandled exception", e.Exception.ToString(), string.Empty, BOLibrary.CurrentDepartment, null, string.Empty);
            }
            catch { }

            if (MessageBox.Show("An unhandled error has ocurred on UI thread! Press OK to continue or Cancel to exit application\r\n\r\n" + e.Exception.ToString(), "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
                Application.ExitThread();
        }

        /// <summary>
        /// Handles exceptions from non-UI threads. The runtime still ends the process after this
        /// handler returns, so the dialog only informs the user. ExceptionObject is typed as
        /// object, so ToString is used instead of exception members.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                EDLibrary.SendUnhandledExceptionByEmail("W8 unhandled error on non UI thread - crash", e.ExceptionObject);

                ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Error, "Unhandled exception", e.ExceptionObject.ToString(), string.Empty, BOLibrary.CurrentDepartment, null, string.Empty);
            }
            catch { }

            MessageBox.Show("A fatal error has occurred on non UI thread, the application will crash! \r\n\r\n" + e.ExceptionObject.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
