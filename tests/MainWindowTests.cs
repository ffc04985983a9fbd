/*
 * Drives the main window through Windows Forms the way a user would, each test building a database
 * with TestDatabase.Prepare and opening the window with Open. Open resets the shared program state
 * first: the current user, company and department, and the handlers that EditedOrdersCollection
 * keeps across windows. After that the window is shown and its pending messages are run. The tests
 * reach the window's private controls through Member and Dialogs.Field, and find the open lists on
 * the dock manager with List. EditRecord fills the record form opened by a list's add or edit
 * action and presses its OK button.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using Xunit;

namespace Weighing_System.Tests
{
    public class MainWindowTests
    {
        /// <summary>The main window of a new database, opened for the user with that ID as Program opens it.</summary>
        internal static MainForm Open(int userID)
        {
            // The user is read from the database before the window exists, so the menus the window
            // enables are those of this user's permissions.
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(userID);
            // The company and department are new, empty objects here; the tests expect the window
            // to pick the real ones itself, such as the department offered in cmbDepartment.
            AppLibrary.CurrentCompany = new Company();
            AppLibrary.CurrentDepartment = new Department();
            // The program has one main window: the handlers of the windows of earlier tests are dropped.
            foreach (FieldInfo handler in typeof(EditedOrdersCollection).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                handler.SetValue(EDLibrary.EditedOrdersCollections, null);
            // The window is created only after the globals above are reset, so its constructor and
            // load code see this test's user and not one left behind by an earlier test.
            MainForm form = new MainForm();
            form.Show();
            // DoEvents runs the messages that Show queued, such as the load handlers, so the
            // menus, the status bar and the department list are ready when Open returns.
            Application.DoEvents();
            return form;
        }

        private static T Member<T>(MainForm form, string name)
        {
            // Reads a private field of the window, so a renamed designer field makes the test fail
            // when it runs and not when it compiles.
            return Dialogs.Field<T>(form, name);
        }

        internal static SelectorControl List(Editors editor)
        {
            // Looks through every docked content for the selector of that editor; Single throws
            // when the list isn't open, which is why each test first clicks the menu item or calls
            // ShowSelector.
            return EDLibrary.MainDockManager.Contents.OfType<Content>().SelectMany(c => c.Controls.OfType<SelectorControl>()).Single(s => s.Editor == editor);
        }

        /// <summary>Types the values into the record form's fields of those columns, given as column, value, ..., and presses OK.</summary>
        internal static void EditRecord(Action open, params string[] columnsAndValues)
        {
            // Dialogs.Answer runs the open action and passes every window it raises to this
            // callback, so the record form and any message box are both handled here.
            Dialogs.Answer(() => open(), form =>
            {
                // A message box that comes up during the edit, such as a confirmation, is answered
                // Yes so that the save goes on.
                if (Dialogs.IsMessageBox(form))
                    return DialogResult.Yes;
                // The arguments are read in pairs, column then value; an odd count makes the last
                // pair read past the end of the array and throw.
                for (int i = 0; i < columnsAndValues.Length; i += 2)
                {
                    // The field is found by its caption and not by a control name: the first label
                    // anywhere in the form whose text equals the column name.
                    Label label = Descendants(form).OfType<Label>().First(l => l.Text == columnsAndValues[i]);
                    TableLayoutPanel fields = (TableLayoutPanel)label.Parent;
                    // The input is the control in column 1 of the label's row, so this needs the
                    // form to lay its caption and input side by side in one TableLayoutPanel.
                    fields.GetControlFromPosition(1, fields.GetRow(label)).Text = columnsAndValues[i + 1];
                }
                // The click is posted with BeginInvoke, so it runs from the form's message loop
                // after this callback has returned and the typed values are in place.
                form.BeginInvoke(new Action(((Button)form.Controls.Find("btnOK", true)[0]).PerformClick));
                // None adds no result of its own, leaving the OK click to decide how the form
                // closes.
                return DialogResult.None;
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
            // Walks the tree depth first, each control before its children, so First above finds
            // the label nearest the top of the tree.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        [Fact]
        public void MasterDataListAddsEditsAndDeletesRecords()
        {
            // Every test starts from a fresh database, so record counts and IDs such as 1 are
            // known.
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "productsToolStripMenuItem").PerformClick();
                SelectorControl products = List(Editors.Products);

                EditRecord(products.AddObject, "Name", "Sand");
                // The count is limited to rows that are not deleted and belong to the current
                // company, so it proves the list wrote the record under that company.
                Assert.Equal(1, DBAccess.GetCount("Products", "Name = 'Sand' AND RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID));
                Assert.Equal(1, products.Rows.Rows.Count);

                EditRecord(products.EditObject, "Name", "Gravel");
                // The edit changes the same row: with only one record in the list, EditObject acts
                // on it.
                Assert.Equal(1, DBAccess.GetCount("Products", "Name = 'Gravel' AND RecordDeleted = 0"));

                // The delete confirmation is answered Yes.
                Dialogs.Answer(products.DeleteObject, f => DialogResult.Yes);
                // The row stays in the table with RecordDeleted set, while the list drops it from
                // view.
                Assert.Equal(1, DBAccess.GetCount("Products", "Name = 'Gravel' AND RecordDeleted = 1"));
                Assert.Equal(0, products.Rows.Rows.Count);
            }
        }

        [Fact]
        public void EveryEditorOpensItsList()
        {
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                // Only editors that have a table in Selector.Tables have a list; the other values
                // of the enum are skipped.
                foreach (Editors editor in Enum.GetValues(typeof(Editors)).Cast<Editors>().Where(e => Selector.Tables.ContainsKey(e)))
                {
                    AppLibrary.ShowSelector(editor);
                    // ShowSelector must leave a list whose rows were loaded, or List throws or
                    // Rows is null.
                    Assert.NotNull(List(editor).Rows);
                }
            }
        }

        [Fact]
        public void ChoosingAnotherDepartmentReloadsTheOpenLists()
        {
            TestDatabase.Prepare();
            Department main = new Department();
            // The department with ID 1 is the database's first department; the new one is put
            // under the same company.
            main.Read(1);
            Department yard = new Department { Name = "Yard", Company = main.Company };
            yard.Write();
            // A row with a user and a department and no editor is what grants user 1 the new
            // department.
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (1, " + yard.ID + ", 0)");
            // The custom field belongs to the new department only, so the list opened under
            // department 1 starts empty.
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO CustomFields (Name, DepartmentID, RecordDeleted) VALUES ('Moisture', " + yard.ID + ", 0)");
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "customFieldsToolStripMenuItem").PerformClick();
                Assert.Equal(0, List(Editors.CustomFields).Rows.Rows.Count);

                ToolStripComboBox departments = Member<ToolStripComboBox>(form, "cmbDepartment");
                // Setting SelectedItem raises the combo box's change handler, which the test
                // expects to switch the current department and reload the open list.
                departments.SelectedItem = departments.Items.Cast<Department>().Single(d => d.Name == "Yard");

                Assert.Equal(yard.ID, AppLibrary.CurrentDepartment.ID);
                // After the switch the list holds exactly the new department's one field; Single
                // throws if rows of the old department were left in it.
                Assert.Equal("Moisture", List(Editors.CustomFields).Rows.Rows.Cast<System.Data.DataRow>().Single()["Name"]);
            }
        }

        [Fact]
        public void MenuItemsFollowTheProfilesPermissions()
        {
            TestDatabase.Prepare();
            Profile clerks = new Profile { Name = "Clerks" };
            clerks.Write();
            User clerk = new User { Name = "clerk", Password = "pw", Profile = clerks };
            clerk.Write();
            // Grants the new user department 1, without which the user has no department to open
            // the window in.
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (" + clerk.ID + ", 1, 0)");
            // Permissions are cast to their integer values, the way the table stores them.
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (ProfileID, Editor, Permission, RecordDeleted) VALUES (" + clerks.ID + ", " + (int)Editors.Products + ", " + (int)Permissions.ReadWrite + ", 0)");
            // A row that names an editor but no permission grants none.
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (ProfileID, Editor, RecordDeleted) VALUES (" + clerks.ID + ", " + (int)Editors.Clients + ", 0)");

            using (MainForm form = Open(clerk.ID))
            {
                // The menu item of an editor is enabled only with a permission row that names one;
                // the clerk profile has ReadWrite on products only.
                Assert.True(Member<ToolStripMenuItem>(form, "productsToolStripMenuItem").Enabled);
                Assert.False(Member<ToolStripMenuItem>(form, "clientsToolStripMenuItem").Enabled);
                // Configuration has no row for this profile at all, so its item is disabled, while
                // user 1 below gets it.
                Assert.False(Member<ToolStripMenuItem>(form, "configurationToolStripMenuItem").Enabled);
            }
            using (MainForm form = Open(1))
                Assert.True(Member<ToolStripMenuItem>(form, "configurationToolStripMenuItem").Enabled);
        }

        [Fact]
        public void APermissionAddedInThePermissionsListIsTheProfilesPermission()
        {
            TestDatabase.Prepare();
            Profile clerks = new Profile { Name = "Clerks" };
            clerks.Write();
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "permissionsToolStripMenuItem").PerformClick();
                // The values are typed as the form shows them: the profile as its ID, and the
                // editor and the permission by their names.
                EditRecord(List(Editors.ProfilePermissions).AddObject, "ProfileID", clerks.ID.ToString(), "Editor", "Orders", "Permission", "FullControl");
            }
            // The user is neither written nor read, so GetPermission has only the profile set on
            // it to work from.
            EDLibrary.CurrentUser = new User { Name = "clerk", Profile = clerks };
            Assert.Equal(Permissions.FullControl, EDLibrary.GetPermission(Editors.Orders));
            // An editor with no row for the profile yields NoAccess.
            Assert.Equal(Permissions.NoAccess, EDLibrary.GetPermission(Editors.Configuration));
        }

        [Fact]
        public void ADepartmentGrantedInThePermissionsListIsListedAndItsEditsReachTheProgram()
        {
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                AppLibrary.ShowSelector(Editors.Departments);
                EditRecord(List(Editors.Departments).EditObject, "Email", "office@example.test");
                // The edit has to reach the department object the program holds, not only the
                // database row.
                Assert.Equal("office@example.test", AppLibrary.CurrentDepartment.Email);
                EditRecord(List(Editors.Departments).AddObject, "Name", "Yard");
                Member<ToolStripMenuItem>(form, "permissionsToolStripMenuItem").PerformClick();
                // GetSum of the ID over the one row named Yard gives that row's ID, since no other
                // department has that name.
                EditRecord(List(Editors.ProfilePermissions).AddObject, "UserID", "1", "DepartmentID", DBAccess.GetSum("Departments", "ID", "Name = 'Yard'").ToString());
            }
            // A second window is opened only after the first was disposed, so the department list
            // is read again from the database.
            using (MainForm form = Open(1))
                Assert.Contains("Yard", Member<ToolStripComboBox>(form, "cmbDepartment").Items.Cast<Department>().Select(d => d.Name));
        }

        [Fact]
        public void CaptionsComeFromTheResourcesAndTheTitleShowsTheVersion()
        {
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                Version version = typeof(MainForm).Assembly.GetName().Version;
                // The minor version is padded to two digits, so version 3.5 shows as 3.05.
                Assert.Equal(Properties.Resources.TelretiaW8 + " Version " + version.Major + "." + version.Minor.ToString("00"), form.Text);
                // The status label joins the user name and the machine name in upper case with a
                // backslash between them.
                Assert.Equal(Properties.Resources.CurrentUser + ": admin \\ " + Environment.MachineName.ToUpper(), Member<ToolStripStatusLabel>(form, "tslCurrentUser").Text);
            }
        }

        [Fact]
        public void SwitchUserLogsTheOtherUserInAfterTheSettingsWindowWasClosed()
        {
            TestDatabase.Prepare();
            // The clerk gets profile 1, the one the database is prepared with, so its permissions
            // are known.
            User clerk = new User { Name = "clerk", Password = "pw", Profile = new Profile() };
            clerk.Profile.Read(1);
            clerk.Write();
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (" + clerk.ID + ", 1, 0)");
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "configurationToolStripMenuItem").PerformClick();
                // The settings window is closed before the switch, because the switch must still
                // work once that window is gone.
                EDLibrary.MainDockManager.Contents.OfType<SettingsEx>().Single().Close();
                Dialogs.Answer(() => Member<ToolStripMenuItem>(form, "switchUsersToolStripMenuItem").PerformClick(), dialog =>
                {
                    // Windows other than the login window are given None and left to go on.
                    if (!(dialog is Login))
                        return DialogResult.None;
                    ((Login)dialog).SetLogon("clerk", "pw");
                    dialog.BeginInvoke(new Action(((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick));
                    return DialogResult.None;
                });
                // The switch replaced the current user, and the main window stayed visible through
                // it.
                Assert.Equal("clerk", EDLibrary.CurrentUser.Name);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void ExitWritesTheLogOutActivity()
        {
            TestDatabase.Prepare();
            // The window is opened and exited on a thread of its own, so what exit does to that
            // thread's windows doesn't reach the test's thread.
            Thread thread = new Thread(() =>
            {
                MainForm form = Open(1);
                Member<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
            });
            // Windows Forms needs an STA thread; the setting has to be made before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join waits for the exit to finish before the activity table is counted.
            thread.Join();
            // Exactly one logout activity for user 1 is expected.
            Assert.Equal(1, DBAccess.GetCount("Activities", "UserID = 1 AND Type = " + (int)UserActivities.LogOut));
        }
    }
}
