/*
 * A WinForms dialog for editing one SQL Server connection setting, with the option of creating its
 * database. Text boxes, the check boxes and the database combo are copied into the edited setting
 * on each change, and are refilled from it on load or reset; a flag stops the two copies from
 * feeding each other. OK runs in order: server check, database check, optional creation with
 * license registration and seeding, then saving. Saving goes to local configuration, or through a
 * web service when _mc is set.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using TelreTia.Common.AppManagement;
using TelreTia.Common.Cryptography;
using TelreTia.Common.DDL;
using TelreTia.Common.UIControls;
using TelreTia.Common.Editors;
using TelreTia.Common.AppManagement.licensing;

namespace Weighing_System
{
    /// <summary>
    /// Closing with OK means the edited setting was saved, Abort means the opened setting was
    /// removed, and Cancel means nothing was saved.
    /// </summary>
    public class ConnectionStringEditor : Form
    {
        /// <summary>
        /// Holder of connection string settings to edit
        /// </summary>
        private DBConnectionStringSetting _connectionStringSetting;

        /// <summary>
        /// Holder of backup connection string settings incase of reset
        /// </summary>
        private DBConnectionStringSetting _backupConnectionSetting;

        /// <summary>
        /// Web service foor DB connection setup
        /// </summary>
        internal ManageConnections _mc;

        private TabControl tabEdit;
        private TabPage tpDetails;
        private Button btnOK;
        private Button btnCancel;
        private CheckBox chkIntegratedSecurity;
        private InputTextBox txtPassword;
        private InputTextBox txtUserID;
        private Label lblServer;
        private InputTextBox txtServer;
        private GroupBox gbSecurity;
        private Label lblUserID;
        private Label lblPassword;
        private CheckBox chkGenerateDB;
        private Label lblDatabase;
        private GroupBox gbOther;
        private Button btnReset;
        private ComboBox cboDatabase;
        private Label label1;
        private InputTextBox txtName;
        private Button btnDelete;

        /// <summary>
        /// Original connection string, to check if it changes.
        /// </summary>
        string orgConnString = string.Empty;
        /// <summary>
        /// Original name of connection string, to check if it changes.
        /// </summary>
        string orgConnName = string.Empty;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Creates a new isntance of this object
        /// </summary>
        /// <param name="connectionStringSettings"></param>
        public ConnectionStringEditor(ConnectionStringSettings connectionStringSettings)
        {
            // The passed settings are wrapped in a new DBConnectionStringSetting, which becomes
            // the object this form edits.
            _connectionStringSetting = new DBConnectionStringSetting(connectionStringSettings);
            setup();
        }

        /// <summary>
        /// Creates a new isntance of this object
        /// </summary>
        /// <param name="connectionSetting"></param>
        public ConnectionStringEditor(DBConnectionStringSetting connectionSetting)
        {
            _connectionStringSetting = connectionSetting;
            setup();
        }

        /// <summary>
        /// Initializes form and loads details
        /// </summary>
        private void setup()
        {
            // Controls must exist before anything below reads or writes them.
            InitializeComponent();
            // The original string and name are kept so SaveConnectionString can choose between
            // updating the old entry and adding a new one.
            orgConnString = _connectionStringSetting.ConnectionString;
            orgConnName = _connectionStringSetting.Name;
            // The backup is built from the unedited settings; Reset restores from it, and Delete
            // removes it.
            _backupConnectionSetting = new DBConnectionStringSetting(_connectionStringSetting.connectionStringSettings);
            // Controls are filled before most change handlers are attached. txtName's handler is
            // already wired in InitializeComponent, but the updatingInterfaceFromObject flag keeps
            // it from writing back to the object.
            ObjectToControl();
            txtServer.TextChanged += new EventHandler(OnServerDetailsChanged);
            txtPassword.TextChanged += new EventHandler(OnServerDetailsChanged);
            txtUserID.TextChanged += new EventHandler(OnServerDetailsChanged);
            chkIntegratedSecurity.CheckedChanged += new EventHandler(chkIntegratedSecurity_CheckedChanged);
            cboDatabase.TextChanged += new EventHandler(OnDatabaseDetailsChanged);
            txtUserID.Focus();
            chkGenerateDB.Checked = string.IsNullOrEmpty(_connectionStringSetting.InitialCatalog);
        }

        /// <summary>
        /// Gets new connection name
        /// </summary>
        internal string ConnectionName
        {
            get
            {
                // This is the live text box value, which can differ from the setting's Name if
                // ControlToObject failed.
                return txtName.Text;
            }
        }

        /// <summary>
        /// Gets new connection object
        /// </summary>
        internal DBConnectionStringSetting DBConnectionStringSetting
        {
            get
            {
                return _connectionStringSetting;
            }
        }

        /// <summary>
        /// Cleanup events
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void ConnectionStringEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A new delegate with the same target and method compares equal, so these lines detach
            // the handlers added in setup.
            txtServer.TextChanged -= new EventHandler(OnServerDetailsChanged);
            txtPassword.TextChanged -= new EventHandler(OnServerDetailsChanged);
            txtUserID.TextChanged -= new EventHandler(OnServerDetailsChanged);
            chkIntegratedSecurity.CheckedChanged -= new EventHandler(chkIntegratedSecurity_CheckedChanged);
            cboDatabase.TextChanged -= new EventHandler(OnDatabaseDetailsChanged);
        }

        /// <summary>
        /// Performs logic for check changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            // The list is cleared and the controls are copied first. Clearing the user and
            // password text below raises their TextChanged, which runs OnServerDetailsChanged
            // again.
            OnServerDetailsChanged(sender, e);
            if (chkIntegratedSecurity.Checked)
            {
                txtPassword.Text = txtUserID.Text = null;
                txtUserID.Enabled = txtPassword.Enabled = lblPassword.Enabled = lblUserID.Enabled = false;
            }
            else
            {
                txtUserID.Enabled = txtPassword.Enabled = lblPassword.Enabled = lblUserID.Enabled = true;
            }
        }

        /// <summary>
        /// Handles server change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnServerDetailsChanged(object sender, EventArgs e)
        {
            // Emptying the list makes the next drop-down or text change reload the databases, so
            // the list matches the server and credentials now typed.
            if (cboDatabase.Items.Count > 0)
                cboDatabase.Items.Clear();
            ObjectChanged(sender, e);
        }

        /// <summary>
        /// Handles database change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDatabaseDetailsChanged(object sender, EventArgs e)
        {
            ObjectChanged(sender, e);
        }

        /// <summary>
        /// Handles current object change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjectChanged(object sender, EventArgs e)
        {
            try
            {
                // Trimming before appending keeps exactly one marker. For example, "Database
                // connection*" stays "Database connection*" rather than gaining a second asterisk.
                this.Text = this.Text.TrimEnd(new char[] { '*' }) + "*";
                // If ControlToObject throws, the exception is discarded. The title is already
                // marked, but Reset is not enabled by this call.
                ControlToObject();
                btnReset.Enabled = true;
            }
            catch { }
        }

        /// <summary>
        /// Handle reset object
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObjectReset(object sender, EventArgs e)
        {
            // This removes the change marker before the controls are refilled from the object.
            this.Text = this.Text.TrimEnd(new char[] { '*' });
            ObjectToControl();
        }

        /// <summary>
        /// This flag is true only while ObjectToControl runs. Each control it sets raises change
        /// events, and without the flag ControlToObject would copy half-refilled values back, such
        /// as the old server text over a just-loaded setting.
        /// </summary>
        private bool updatingInterfaceFromObject = false;
        /// <summary>
        /// Load form details
        /// </summary>
        private void ObjectToControl()
        {
            updatingInterfaceFromObject = true;

            txtPassword.Text = _connectionStringSetting.Password;
            txtUserID.Text = _connectionStringSetting.UserID;
            txtServer.Text = _connectionStringSetting.DataSource;
            // The assignment inside the expression sets the check box, and its value then disables
            // the user and password boxes when integrated security is on.
            txtUserID.Enabled = txtPassword.Enabled = !(chkIntegratedSecurity.Checked = _connectionStringSetting.IntegratedSecurity);
            chkGenerateDB.Checked = string.IsNullOrEmpty(_connectionStringSetting.InitialCatalog);
            cboDatabase.Text = _connectionStringSetting.InitialCatalog;
            txtName.Text = _connectionStringSetting.Name;

            updatingInterfaceFromObject = false;
        }

        /// <summary>
        /// Save form changes to object
        /// </summary>
        private void ControlToObject()
        {
            if (updatingInterfaceFromObject) return;
            // The builder is emptied, so the connection string is rebuilt only from the values
            // assigned below.
            _connectionStringSetting.connectionStringBuilder.Clear();
            if (cboDatabase.SelectedIndex > -1) _connectionStringSetting.InitialCatalog = cboDatabase.Text;
            _connectionStringSetting.IntegratedSecurity = chkIntegratedSecurity.Checked;
            _connectionStringSetting.UserID = txtUserID.Text;
            _connectionStringSetting.Password = txtPassword.Text;
            // The server name is trimmed; the other values are copied exactly as typed.
            _connectionStringSetting.DataSource = txtServer.Text.Trim();
            _connectionStringSetting.InitialCatalog = cboDatabase.Text;
            _connectionStringSetting.Name = txtName.Text;
        }

        /// <summary>
        /// Populate data base combo list
        /// </summary>
        /// <returns></returns>
        private bool LoadCombo()
        {
            bool result = true;
            // The data source is released first, because WinForms does not allow Items to be
            // changed while a DataSource is bound.
            cboDatabase.DataSource = null;
            cboDatabase.Items.Clear();
            try
            {
                using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection())
                {
                    string connStr = _connectionStringSetting.ConnectionString;
                    // Emptying Initial Catalog lets the list be read even when the typed database
                    // does not exist yet.
                    if (cboDatabase.Text.Length > 0)
                        connStr = new SqlConnectionStringBuilder(connStr) { InitialCatalog = string.Empty }.ConnectionString;
                    // The short timeout makes an unreachable server fail in about three seconds
                    // instead of blocking the dialog.
                    con.ConnectionString = connStr + ";Connection Timeout = 3";
                    // Every row's database_name becomes an item, and the combo is Sorted, so the
                    // names appear alphabetically.
                    System.Data.DataTable dt = DatabaseManager.GetDatabaseSchema(con, SQLServerSchemaCollection.Databases);
                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow r in dt.Rows)
                            cboDatabase.Items.Add(r["database_name"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                // On failure the list stays empty, so the next drop-down tries again. The callers
                // shown here ignore the returned value.
                MessageBox.Show("Invalid Server: User/Password/Location: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// OK operation when the OK button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            bool success = false;
            
            // A setting that already exists is accepted without any connection test.
            if (DBConnectionStringSetting.SettingExists(_connectionStringSetting))
            {
                success = true;
            }
            else if (IsValid())
            {
                #region check database
                // IsValid has already confirmed the server through master. This tests the chosen
                // database itself, and a failure shows its own message before generation is tried.
                if (TestConnectionString(_connectionStringSetting.ConnectionString))
                {
                    success = true;
                    // Unchecking means a database that already answers is never regenerated.
                    chkGenerateDB.Checked = false;
                }
                #endregion
                if (chkGenerateDB.Checked)
                {
                    this.Cursor = Cursors.WaitCursor;
                    success = CreateDatabase();
                    this.Cursor = Cursors.Default;
                }
                if (success)
                {
                    success = SaveConnectionString();
                }
            }
            // On any failure the dialog stays open with the edited values, so the user can correct
            // them and press OK again.
            if (success)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Create a Weighing System database
        /// </summary>
        private bool CreateDatabase()
        {
            #region test connection
            // license starts empty on every call, including retries, so the registration block
            // below always runs.
            string license = string.Empty;
            DateTime now = DateTime.Now;
            // This waits about one second while pumping window messages, so the form keeps
            // repainting.
            while (DateTime.Now.Subtract(now).TotalSeconds < 1)
            {
                Application.DoEvents();
            }
            string error = string.Empty;
            try
            {
                // This connects to master on the typed server with a ten-second timeout, so it
                // checks the server and credentials whether or not the target database exists.
                using (SqlConnection connection = new SqlConnection(new SqlConnectionStringBuilder(this.ConnectionString(cboDatabase.Text)) { InitialCatalog = "master" }.ConnectionString + ";Connect Timeout=10"))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    // The connection string is kept in error so the retry prompt can show what was
                    // tried.
                    error = connection.ConnectionString;
                    // The count is discarded; the batch only has to run without error.
                    command.CommandText += "USE master SELECT count(*) FROM sysobjects";
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }
            catch (Exception)
            {
                this.BringToFront();
                if (MessageBox.Show("No contact with SQL server, setup cannot continue, do you want to retry?\r\n" + error, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Answering Yes restarts the whole method, including the one-second wait, as a
                    // new nested call.
                    return CreateDatabase();
                }
                else
                {
                    return false;
                }
            }
            #endregion
            #region assign license
            try
            {
                string intStoreID = "";
                if (string.IsNullOrEmpty(license))
                {
                    Registration registration = new Registration();
                    // error now holds the service address, so a failed registration shows it in
                    // the retry prompt.
                    registration.Url = error = "http://licensing.example/licenses/registration.asmx";
                    // The first argument joins the machine name and the current time. The returned
                    // license text is written to disk and to the database further down.
                    license = registration.RegisterDatabase(
                        Environment.MachineName + DateTime.Now.ToString(),
                        "Manual Create - Telretia", "Manual Create", "",
                        "555-0100", string.Empty, "contact@licensing.example", 
                        "Anytown", "00000", "ST", intStoreID);
                }
            }
            catch (Exception)
            {
                this.BringToFront();
                if (MessageBox.Show("No contact with registration server, setup cannot continue, do you want to retry?\r\n" + error, "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    return CreateDatabase();
                }
                else
                {
                    return false;
                }
            }
            #endregion
            #region  create
            // DatabaseManager is bound late from the DLL in the startup folder. If the type is not
            // found, the whole creation block is skipped and the method goes on to the license
            // step.
            Assembly assembly = Assembly.LoadFrom(Application.StartupPath + "\\TelreTia.Common.DDL.dll");
            Type type = assembly.GetType("TelreTia.Common.DDL.DatabaseManager");
            object instance = null;
            if (type != null)
            {
                instance = Activator.CreateInstance(type);
                ConnectionStringSettings tempSettings = new ConnectionStringSettings("default",
                    this.ConnectionString(cboDatabase.Text), "System.Data.SqlClient");
                // The structure file and SQL statement path are set before any method is invoked
                // on the instance.
                type.InvokeMember("DatabaseStructureFile", BindingFlags.SetProperty, null, instance, new object[] { Application.StartupPath + "\\DBStructure.xsd" });
                type.InvokeMember("SQLStatementPath", BindingFlags.SetProperty, null, instance, new object[] { Application.StartupPath });

                // A non-null result lists database files found but not attached; Yes reuses them
                // (true), and No passes false.
                object result = type.InvokeMember("GetExistingDatabaseFilesNotAttached", BindingFlags.InvokeMethod, null, instance, new object[] { tempSettings });
                if (result != null)
                {
                    string[] files = result as string[];
                    if (MessageBox.Show("A previous database has been found!\r\nDo you want to use it instead of creating a new one?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        type.InvokeMember("ResolveExistingDatabaseFileNotAttached", BindingFlags.InvokeMethod, null, instance, new object[] { tempSettings, files, true });
                    else // create a database
                        type.InvokeMember("ResolveExistingDatabaseFileNotAttached", BindingFlags.InvokeMethod, null, instance, new object[] { tempSettings, files, false });
                }
                // Validate runs in both cases, after any leftover files have been dealt with. A
                // database it could not create or complete, reported or thrown, stops setup here.
                bool validated = false;
                // failure stays empty when Validate only returns false, so the message then has no
                // detail line.
                string failure = string.Empty;
                try
                {
                    validated = (bool)type.InvokeMember("Validate", BindingFlags.InvokeMethod, null, instance, new object[] { tempSettings });
                }
                catch (TargetInvocationException ex)
                {
                    // InvokeMember wraps exceptions thrown by the target in
                    // TargetInvocationException, so the inner message is the useful one. Other
                    // exceptions from the reflection calls are not caught here and leave
                    // CreateDatabase.
                    failure = "\r\n" + ex.InnerException.Message;
                }
                if (!validated)
                {
                    MessageBox.Show("The database could not be created." + failure, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            instance = null;
            #endregion
            #region add license and prefs
            // License.lic in the startup folder is overwritten, not appended to, and then the new
            // database is seeded in one batch.
            if (!string.IsNullOrEmpty(license))
            {
                TextWriter tw = new StreamWriter(Application.StartupPath + "\\License.lic", false);
                tw.WriteLine(license);
                tw.Flush();
                tw.Close();
                using (SqlConnection connection = new SqlConnection(this.ConnectionString(cboDatabase.Text)))
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    // The license goes in as a parameter. The language value is the enum's integer
                    // placed in the text, and the OrderLayouts resource is appended as further
                    // SQL.
                    command.CommandText += "INSERT INTO [AppSettings]([Name], [Value]) VALUES('DBLicense', @license)" + "\r\n";
                    command.CommandText += "UPDATE [AppSettings] SET VALUE = '$' WHERE ID = 4" + "\r\n";
                    command.CommandText += "UPDATE [Departments] SET Name = 'Manual DB Create'" + "\r\n";
                    command.CommandText += "INSERT INTO [AppSettings]([Name], [Value], UserID) VALUES('Language', '" + (int)Language.English + "', 1)" + "\r\n";
                    command.CommandText += Properties.Resources.OrderLayouts + "\r\n";
                    command.Parameters.AddWithValue("@license", license);
                    connection.Open();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            } 
            #endregion
            // Reaching here means the server answered, registration succeeded and no Validate
            // failure was reported.
            return true;
        }

        /// <summary>
        /// Create a connection string for a different dtaqbase
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public string ConnectionString(string databaseName)
        {
            // Builds the string from the control text, not from the setting object, each value
            // quoted where it needs it. For example, server "SRV1", database "Scales" and
            // integrated security give "Data Source=SRV1;Initial Catalog=Scales;Integrated Security=True".
            string server = string.Empty;
            // For example, server "SRV1" with user "sa", password "pw" and integrated security off
            // gives "Data Source=SRV1;Initial Catalog=...;User ID=sa;Password=pw".
            string database = string.Empty;
            string uid = string.Empty;
            string password = string.Empty;

            server = txtServer.Text;
            database = cboDatabase.Text;
            uid = txtUserID.Text;
            password = txtPassword.Text;
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database };
            // With integrated security, no user ID or password is placed in the string at all.
            if (chkIntegratedSecurity.Checked)
                connectionString.IntegratedSecurity = true;
            else
            {
                connectionString.UserID = uid;
                connectionString.Password = password;
            }
            return connectionString.ConnectionString;
        }

        /// <summary>
        /// Validates conmtroled form
        /// </summary>
        private bool IsValid()
        {
            // A copy is changed so the edited setting keeps its own catalog. Testing against
            // master checks the server and login even when the target database does not exist yet.
            DBConnectionStringSetting cs = new DBConnectionStringSetting(_connectionStringSetting.connectionStringSettings);
            cs.InitialCatalog = "master";
            return TestConnectionString(cs.ConnectionString);
        }

        /// <summary>
        /// Tests the connection string
        /// </summary>
        /// <returns></returns>
        private bool TestConnectionString(string testConnectionString)
        {
            bool result = false;
            try
            {
                using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection())
                {
                    // The same three-second timeout as LoadCombo is appended, so a bad server
                    // fails quickly.
                    con.ConnectionString = testConnectionString + ";Connection Timeout = 3";
                    con.Open();
                    result = con.State == ConnectionState.Open;
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                // Each failed test shows its own message box, so an OK that fails in both IsValid
                // and the database check shows only the first one.
                MessageBox.Show("Failed to connect to the database: " + ex.Message, "Connection Error", MessageBoxButtons.OK);
                return false;
            }
            return result;
        }

        /// <summary>
        /// Generates the database
        /// </summary>
        /// <returns></returns>
        private bool GenerateDatabase()
        {
            bool result;
            try
            {
                result = false;
                string xmlFile = AppLibrary.DatabaseStructureFile;
                // A missing path and a missing file show different resource messages, and both
                // leave result false.
                if (xmlFile == null)
                    MessageBox.Show(Weighing_System.Properties.Resources.msg_dbstructurefile_not_set, "Weighing System", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else if (!System.IO.File.Exists(xmlFile))
                    MessageBox.Show(Weighing_System.Properties.Resources.msg_dbstructurefile_not_exists, "Weighing System", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                {
                    DatabaseManager dbm = new DatabaseManager();
                    // Both failure events go to one handler, which shows their message, and they
                    // are detached after Validate returns.
                    dbm.ExecutionFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                    dbm.ValidationFailed += new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                    dbm.DatabaseStructureFile = xmlFile;
                    // Validate is given a fresh ConnectionStringSettings built from the edited
                    // setting's name, string and provider.
                    result = dbm.Validate(new ConnectionStringSettings(_connectionStringSetting.Name, _connectionStringSetting.ConnectionString, _connectionStringSetting.Provider));
                    dbm.ExecutionFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                    dbm.ValidationFailed -= new DatabaseManagerEventHandler(dbm_ExecutionFailed);
                }
            }
            catch (Exception ex)
            {
                result = false;
                ManagerLibrary.ShowException(ex, true, TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment, TelreTia.Common.Editors.EDLibrary.CurrentUser.Name);
            }
            finally
            {
                // The finally block leaves the wait cursor set, whatever the outcome.
                this.Cursor = Cursors.WaitCursor;
            }
            return result;
        }

        /// <summary>
        /// Saves the connection string to the target database
        /// </summary>
        private bool SaveConnectionString()
        {
            bool success = true;
            try
            {
                // Without _mc the setting goes to local configuration; with it, the setting is
                // sent through the web service at _mc.WebServiceURL.
                if (_mc == null)
                {
                    // An existing entry is updated under its old name only when the name is
                    // unchanged and the string differs. A rename, or an unchanged string, is added
                    // as a setting instead.
                    if (txtName.Text == orgConnName && _connectionStringSetting.ConnectionString != orgConnString)
                    {
                        DBConnectionStringSetting.UpdateSetting(orgConnName, _connectionStringSetting);
                    }
                    else
                    {
                        DBConnectionStringSetting.AddSetting(_connectionStringSetting);
                    }
                }
                else
                {
                    using (Weighing_System.Connectivity.Connectivity connectivity = new Weighing_System.Connectivity.Connectivity())
                    {
                        Encryptor encryptor = new Encryptor();
                        connectivity.Url = _mc.WebServiceURL;
                        // An empty name falls back to server and database, for example
                        // "SRV1\Scales". The connection string is encrypted before it is sent.
                        connectivity.SetConnectionString(txtName.Text.Length == 0 ? txtServer.Text + "\\" + cboDatabase.Text : _connectionStringSetting.Name, _connectionStringSetting.Provider, encryptor.Encrypt(_connectionStringSetting.ConnectionString));
                        // The same name is stored as WSConnection, and UseWS is switched on, so
                        // the stored settings point at the web service connection.
                        Weighing_System.Properties.Settings.Default.WSConnection = txtName.Text.Length == 0 ? txtServer.Text + "\\" + cboDatabase.Text : _connectionStringSetting.Name;
                        Weighing_System.Properties.Settings.Default.UseWS = true;
                        Weighing_System.Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                // CurrentUser may be null here, so an empty user name is passed in that case.
                ManagerLibrary.ShowException(ex, true, TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment, EDLibrary.CurrentUser == null ? string.Empty : EDLibrary.CurrentUser.Name);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Handles database creation failure
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dbm_ExecutionFailed(object sender, DatabaseManagerEventArgs e)
        {
            // The exception's message is preferred; the event message is used only when no
            // exception is attached.
            MessageBox.Show(this, e.Exception == null ? e.Message : e.Exception.Message);
        }

        /// <summary>
        /// Reset the forms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Only the name and the string are restored; ObjectReset then refills every control
            // from them.
            _connectionStringSetting.Name = _backupConnectionSetting.Name;
            _connectionStringSetting.ConnectionString = _backupConnectionSetting.ConnectionString;
            this.ObjectReset(sender, e);
            // This runs after the refill, whose change events mark the title and enable Reset, so
            // Reset ends up disabled.
            btnReset.Enabled = false;
        }

        /// <summary>
        /// Performs clicked events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDatabase_MouseClick(object sender, MouseEventArgs e)
        {
            // A click takes the same path as a text change, loading the list only if it is empty.
            cboDatabase_TextChanged(sender, e);
        }

        /// <summary>
        /// Performs text changed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDatabase_TextChanged(object sender, EventArgs e)
        {
            // Once the list has loaded it is reused until a server, user, password or integrated
            // security change clears it.
            if (cboDatabase.Items.Count == 0) LoadCombo();
        }

        /// <summary>
        /// Loads the database list when the list drops down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboDatabase_DropDown(object sender, EventArgs e)
        {
            // Opening the drop-down is the usual trigger for the first database lookup against the
            // typed server.
            if (cboDatabase.Items.Count == 0) LoadCombo();
        }

        /// <summary>
        /// Handles form load events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConnectionStringEditor_Load(object sender, EventArgs e)
        {
            // The title is replaced with resource text, which also drops any change marker set
            // while the form was filled in setup.
            UpdateLanguage();
            // This focuses the first tab-stop control after tabEdit in tab order.
            this.SelectNextControl(tabEdit, true, true, true, true);
        }

        /// <summary>
        /// Updates the language.
        /// </summary>
        private void UpdateLanguage()
        {
            // Each caption is replaced from resources, so the designer texts are only defaults.
            this.Text = Weighing_System.Properties.Resources.txtConnectionStingEditor;
            tpDetails.Text = Weighing_System.Properties.Resources.Details;
            gbSecurity.Text = Weighing_System.Properties.Resources.SecurityDetails;
            lblUserID.Text = Weighing_System.Properties.Resources.UserName;
            lblPassword.Text = Weighing_System.Properties.Resources.Password;
            chkIntegratedSecurity.Text = Weighing_System.Properties.Resources.IntegratedSecurity;
            gbOther.Text = Weighing_System.Properties.Resources.ServerAndDatabaseDetails;
            lblServer.Text = Weighing_System.Properties.Resources.Server;
            lblDatabase.Text = Weighing_System.Properties.Resources.Database;
            chkGenerateDB.Text = Weighing_System.Properties.Resources.GenerateDatabaseIfNotExist;
            btnReset.Text = Weighing_System.Properties.Resources.Reset1;
            btnOK.Text = Weighing_System.Properties.Resources.OK;
            btnCancel.Text = Weighing_System.Properties.Resources.Cancel;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // At least one connection must remain. The entry removed is the backup, as it was when
            // the dialog opened, not the edited values, and Abort tells the caller it was deleted.
            if (DBConnectionStringSetting.AllConnections().Count > 1)
            {
                DBConnectionStringSetting.RemoveSetting(_backupConnectionSetting);
                DialogResult = System.Windows.Forms.DialogResult.Abort;
                this.Close();
            }
            else
            {
                MessageBox.Show("No more connections to use. Edit this connection instead.", "Can't delete connection",
                    MessageBoxButtons.OK);
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components; the controls themselves are disposed
            // by the base Form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form's controls and layout.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConnectionStringEditor));
            this.tabEdit = new TabControl();
            this.tpDetails = new TabPage();
            this.label1 = new Label();
            this.txtName = new InputTextBox();
            this.gbOther = new GroupBox();
            this.cboDatabase = new ComboBox();
            this.txtServer = new InputTextBox();
            this.lblServer = new Label();
            this.lblDatabase = new Label();
            this.gbSecurity = new GroupBox();
            this.lblUserID = new Label();
            this.lblPassword = new Label();
            this.txtUserID = new InputTextBox();
            this.txtPassword = new InputTextBox();
            this.chkIntegratedSecurity = new CheckBox();
            this.chkGenerateDB = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnReset = new Button();
            this.btnDelete = new Button();
            this.tabEdit.SuspendLayout();
            this.tpDetails.SuspendLayout();
            this.gbOther.SuspendLayout();
            this.gbSecurity.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabEdit
            // 
            this.tabEdit.Controls.Add(this.tpDetails);
            this.tabEdit.Dock = DockStyle.Top;
            this.tabEdit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tabEdit.Location = new Point(0, 0);
            this.tabEdit.Name = "tabEdit";
            this.tabEdit.SelectedIndex = 0;
            this.tabEdit.Size = new Size(326, 286);
            this.tabEdit.TabIndex = 0;
            // 
            // tpDetails
            // 
            this.tpDetails.Controls.Add(this.label1);
            this.tpDetails.Controls.Add(this.txtName);
            this.tpDetails.Controls.Add(this.gbOther);
            this.tpDetails.Controls.Add(this.gbSecurity);
            this.tpDetails.Controls.Add(this.chkGenerateDB);
            this.tpDetails.Location = new Point(4, 22);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Padding = new Padding(3);
            this.tpDetails.Size = new Size(318, 260);
            this.tpDetails.TabIndex = 0;
            this.tpDetails.Text = "details";
            this.tpDetails.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 13);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.BackColor = SystemColors.Window;
            this.txtName.DisplayMask = null;
            this.txtName.ErrorIconOnLeft = false;
            this.txtName.Location = new Point(107, 10);
            this.txtName.MaskColor = Color.Yellow;
            this.txtName.Masked = Mask.None;
            this.txtName.MaskedDecimalDigits = 0;
            this.txtName.Name = "txtName";
            this.txtName.Required = false;
            this.txtName.Size = new Size(190, 20);
            this.txtName.TabIndex = 0;
            this.txtName.TextChanged += new EventHandler(this.ObjectChanged);
            // 
            // gbOther
            // 
            this.gbOther.Controls.Add(this.cboDatabase);
            this.gbOther.Controls.Add(this.txtServer);
            this.gbOther.Controls.Add(this.lblServer);
            this.gbOther.Controls.Add(this.lblDatabase);
            this.gbOther.Location = new Point(8, 142);
            this.gbOther.Name = "gbOther";
            this.gbOther.Size = new Size(303, 80);
            this.gbOther.TabIndex = 1;
            this.gbOther.TabStop = false;
            this.gbOther.Text = "server and database details";
            // 
            // cboDatabase
            // 
            this.cboDatabase.FormattingEnabled = true;
            this.cboDatabase.Location = new Point(99, 44);
            this.cboDatabase.Name = "cboDatabase";
            this.cboDatabase.Size = new Size(190, 21);
            this.cboDatabase.Sorted = true;
            this.cboDatabase.TabIndex = 1;
            this.cboDatabase.DropDown += new EventHandler(this.cboDatabase_DropDown);
            // 
            // txtServer
            // 
            this.txtServer.BackColor = SystemColors.Window;
            this.txtServer.DisplayMask = null;
            this.txtServer.ErrorIconOnLeft = false;
            this.txtServer.Location = new Point(99, 20);
            this.txtServer.MaskColor = Color.Yellow;
            this.txtServer.Masked = Mask.None;
            this.txtServer.MaskedDecimalDigits = 0;
            this.txtServer.Name = "txtServer";
            this.txtServer.Required = false;
            this.txtServer.Size = new Size(190, 20);
            this.txtServer.TabIndex = 0;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new Point(6, 23);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(39, 13);
            this.lblServer.TabIndex = 0;
            this.lblServer.Text = "server:";
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new Point(6, 47);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new Size(54, 13);
            this.lblDatabase.TabIndex = 2;
            this.lblDatabase.Text = "database:";
            // 
            // gbSecurity
            // 
            this.gbSecurity.Controls.Add(this.lblUserID);
            this.gbSecurity.Controls.Add(this.lblPassword);
            this.gbSecurity.Controls.Add(this.txtUserID);
            this.gbSecurity.Controls.Add(this.txtPassword);
            this.gbSecurity.Controls.Add(this.chkIntegratedSecurity);
            this.gbSecurity.Location = new Point(8, 37);
            this.gbSecurity.Name = "gbSecurity";
            this.gbSecurity.Size = new Size(303, 99);
            this.gbSecurity.TabIndex = 0;
            this.gbSecurity.TabStop = false;
            this.gbSecurity.Text = "security details";
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new Point(6, 23);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new Size(41, 13);
            this.lblUserID.TabIndex = 0;
            this.lblUserID.Text = "user id:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(6, 47);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(55, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "password:";
            // 
            // txtUserID
            // 
            this.txtUserID.BackColor = SystemColors.Window;
            this.txtUserID.DisplayMask = null;
            this.txtUserID.ErrorIconOnLeft = false;
            this.txtUserID.Location = new Point(99, 20);
            this.txtUserID.MaskColor = Color.Yellow;
            this.txtUserID.Masked = Mask.None;
            this.txtUserID.MaskedDecimalDigits = 0;
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Required = false;
            this.txtUserID.Size = new Size(190, 20);
            this.txtUserID.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.BackColor = SystemColors.Window;
            this.txtPassword.DisplayMask = null;
            this.txtPassword.ErrorIconOnLeft = false;
            this.txtPassword.Location = new Point(99, 44);
            this.txtPassword.MaskColor = Color.Yellow;
            this.txtPassword.Masked = Mask.None;
            this.txtPassword.MaskedDecimalDigits = 0;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Required = false;
            this.txtPassword.Size = new Size(190, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // chkIntegratedSecurity
            // 
            this.chkIntegratedSecurity.AutoSize = true;
            this.chkIntegratedSecurity.Location = new Point(99, 70);
            this.chkIntegratedSecurity.Name = "chkIntegratedSecurity";
            this.chkIntegratedSecurity.Size = new Size(112, 17);
            this.chkIntegratedSecurity.TabIndex = 2;
            this.chkIntegratedSecurity.Text = "integrated security";
            this.chkIntegratedSecurity.UseVisualStyleBackColor = true;
            // 
            // chkGenerateDB
            // 
            this.chkGenerateDB.AutoSize = true;
            this.chkGenerateDB.Location = new Point(107, 228);
            this.chkGenerateDB.Name = "chkGenerateDB";
            this.chkGenerateDB.Size = new Size(170, 17);
            this.chkGenerateDB.TabIndex = 1;
            this.chkGenerateDB.Text = "generate database if not exists";
            this.chkGenerateDB.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.Cursor = Cursors.Hand;
            this.btnOK.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new Point(166, 297);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Cursor = Cursors.Hand;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(247, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnReset
            // 
            this.btnReset.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnReset.Cursor = Cursors.Hand;
            this.btnReset.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnReset.Location = new Point(85, 297);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(75, 23);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnDelete.Cursor = Cursors.Hand;
            this.btnDelete.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Location = new Point(4, 297);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 23);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // ConnectionStringEditor
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(326, 332);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabEdit);
            this.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionStringEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Database connection";
            this.FormClosing += new FormClosingEventHandler(this.ConnectionStringEditor_FormClosing);
            this.Load += new EventHandler(this.ConnectionStringEditor_Load);
            this.tabEdit.ResumeLayout(false);
            this.tpDetails.ResumeLayout(false);
            this.tpDetails.PerformLayout();
            this.gbOther.ResumeLayout(false);
            this.gbOther.PerformLayout();
            this.gbSecurity.ResumeLayout(false);
            this.gbSecurity.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
