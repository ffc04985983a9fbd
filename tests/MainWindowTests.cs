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
            EDLibrary.CurrentUser = new User();
            EDLibrary.CurrentUser.Read(userID);
            AppLibrary.CurrentCompany = new Company();
            AppLibrary.CurrentDepartment = new Department();
            // The program has one main window: the handlers of the windows of earlier tests are dropped.
            foreach (FieldInfo handler in typeof(EditedOrdersCollection).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                handler.SetValue(EDLibrary.EditedOrdersCollections, null);
            MainForm form = new MainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Member<T>(MainForm form, string name)
        {
            return Dialogs.Field<T>(form, name);
        }

        internal static SelectorControl List(Editors editor)
        {
            return EDLibrary.MainDockManager.Contents.OfType<Content>().SelectMany(c => c.Controls.OfType<SelectorControl>()).Single(s => s.Editor == editor);
        }

        internal static void EditRecord(Action open, string column, string value)
        {
            Dialogs.Answer(() => open(), form =>
            {
                if (Dialogs.IsMessageBox(form))
                    return DialogResult.Yes;
                Label label = Descendants(form).OfType<Label>().First(l => l.Text == column);
                TableLayoutPanel fields = (TableLayoutPanel)label.Parent;
                fields.GetControlFromPosition(1, fields.GetRow(label)).Text = value;
                form.BeginInvoke(new Action(((Button)form.Controls.Find("btnOK", true)[0]).PerformClick));
                return DialogResult.None;
            });
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control control)
        {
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
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "productsToolStripMenuItem").PerformClick();
                SelectorControl products = List(Editors.Products);

                EditRecord(products.AddObject, "Name", "Sand");
                Assert.Equal(1, DBAccess.GetCount("Products", "Name = 'Sand' AND RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID));
                Assert.Equal(1, products.Rows.Rows.Count);

                EditRecord(products.EditObject, "Name", "Gravel");
                Assert.Equal(1, DBAccess.GetCount("Products", "Name = 'Gravel' AND RecordDeleted = 0"));

                Dialogs.Answer(products.DeleteObject, f => DialogResult.Yes);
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
                foreach (Editors editor in Enum.GetValues(typeof(Editors)).Cast<Editors>().Where(e => Selector.Tables.ContainsKey(e)))
                {
                    AppLibrary.ShowSelector(editor);
                    Assert.NotNull(List(editor).Rows);
                }
            }
        }

        [Fact]
        public void ChoosingAnotherDepartmentReloadsTheOpenLists()
        {
            TestDatabase.Prepare();
            Department main = new Department();
            main.Read(1);
            Department yard = new Department { Name = "Yard", Company = main.Company };
            yard.Write();
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (1, " + yard.ID + ", 0)");
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO CustomFields (Name, DepartmentID, RecordDeleted) VALUES ('Moisture', " + yard.ID + ", 0)");
            using (MainForm form = Open(1))
            {
                Member<ToolStripMenuItem>(form, "customFieldsToolStripMenuItem").PerformClick();
                Assert.Equal(0, List(Editors.CustomFields).Rows.Rows.Count);

                ToolStripComboBox departments = Member<ToolStripComboBox>(form, "cmbDepartment");
                departments.SelectedItem = departments.Items.Cast<Department>().Single(d => d.Name == "Yard");

                Assert.Equal(yard.ID, AppLibrary.CurrentDepartment.ID);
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
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (" + clerk.ID + ", 1, 0)");
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (ProfileID, Editor, Permission, RecordDeleted) VALUES (" + clerks.ID + ", " + (int)Editors.Products + ", " + (int)Permissions.ReadWrite + ", 0)");

            using (MainForm form = Open(clerk.ID))
            {
                Assert.True(Member<ToolStripMenuItem>(form, "productsToolStripMenuItem").Enabled);
                Assert.False(Member<ToolStripMenuItem>(form, "clientsToolStripMenuItem").Enabled);
                Assert.False(Member<ToolStripMenuItem>(form, "configurationToolStripMenuItem").Enabled);
            }
            using (MainForm form = Open(1))
                Assert.True(Member<ToolStripMenuItem>(form, "configurationToolStripMenuItem").Enabled);
        }

        [Fact]
        public void CaptionsComeFromTheResourcesAndTheTitleShowsTheVersion()
        {
            TestDatabase.Prepare();
            using (MainForm form = Open(1))
            {
                Version version = typeof(MainForm).Assembly.GetName().Version;
                Assert.Equal(Properties.Resources.TelretiaW8 + " Version " + version.Major + "." + version.Minor.ToString("00"), form.Text);
                Assert.Equal(Properties.Resources.CurrentUser + ": admin \\ " + Environment.MachineName.ToUpper(), Member<ToolStripStatusLabel>(form, "tslCurrentUser").Text);
            }
        }

        [Fact]
        public void SwitchUserLogsTheOtherUserIn()
        {
            TestDatabase.Prepare();
            User clerk = new User { Name = "clerk", Password = "pw", Profile = new Profile() };
            clerk.Profile.Read(1);
            clerk.Write();
            TelreTia.Common.DBEngine.Engine.ExtecuteSQLReturnResult("INSERT INTO ProfilePermissions (UserID, DepartmentID, RecordDeleted) VALUES (" + clerk.ID + ", 1, 0)");
            using (MainForm form = Open(1))
            {
                Dialogs.Answer(() => Member<ToolStripMenuItem>(form, "switchUsersToolStripMenuItem").PerformClick(), dialog =>
                {
                    if (!(dialog is Login))
                        return DialogResult.None;
                    ((Login)dialog).SetLogon("clerk", "pw");
                    dialog.BeginInvoke(new Action(((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick));
                    return DialogResult.None;
                });
                Assert.Equal("clerk", EDLibrary.CurrentUser.Name);
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void ExitWritesTheLogOutActivity()
        {
            TestDatabase.Prepare();
            Thread thread = new Thread(() =>
            {
                MainForm form = Open(1);
                Member<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Equal(1, DBAccess.GetCount("Activities", "UserID = 1 AND Type = " + (int)UserActivities.LogOut));
        }
    }
}
