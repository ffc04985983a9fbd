/*
 * Tests the settings window and the licence, support, backup, about and help commands of the main
 * window. Each test clicks menu items, then reads the controls and the app settings stored in the
 * database. Settings live at different levels (department, company, computer, user), and the tests
 * check that each value is read back at the level where it was saved. The helpers find open
 * windows and docked contents by type, always taking the most recent. Buttons are found by name or
 * caption anywhere in a control tree. Dialogs raised during a click are collected as messages and
 * answered OK.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using Xunit;

namespace Weighing_System.Tests
{
    public class SettingsTests
    {
        private static void Click(MainForm form, string menuItem)
        {
            Dialogs.Field<ToolStripMenuItem>(form, menuItem).PerformClick();
        }

        private static T Content<T>() where T : Content
        {
            // Last, so when a page is opened again the newest docked copy is used. It throws if no
            // content of type T is docked.
            return EDLibrary.MainDockManager.Contents.OfType<T>().Last();
        }

        private static T OpenForm<T>() where T : Form
        {
            // Takes the form opened most recently of type T, and throws if none is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        private static void Press(Control owner, string text)
        {
            // Matches a button by its Name or by its visible Text, taking the first one in
            // depth-first order. It throws if none matches.
            Descendants(owner).OfType<Button>().First(b => b.Name == text || b.Text == text).PerformClick();
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Recursive: each child is followed by its own descendants, so the walk is depth
            // first.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>The licence page of the settings window, chosen on its tool strip.</summary>
        private static Control LicensePage()
        {
            SettingsEx settings = Content<SettingsEx>();
            settings.Controls.OfType<ToolStrip>().Single().Items["tsbLicense"].PerformClick();
            // The page is a child control with the same name as its tool strip button.
            return settings.Controls["tsbLicense"];
        }

        /// <summary>The messages shown while the click runs, each answered OK.</summary>
        private static List<string> Messages(Action click)
        {
            return Dialogs.Answer(click, f => DialogResult.OK);
        }

        [Fact]
        public void GeneralSettingsAreSavedForTheDepartmentAndReadAfterReopening()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                // The configuration menu docks a SettingsEx, and the General page must be the one
                // shown.
                Click(form, "configurationToolStripMenuItem");
                SettingsEx settings = Content<SettingsEx>();
                Assert.True(settings.Controls["tsbGeneral"].Visible);
                settings.Controls.Find("TicketCopies", true)[0].Text = "3";
                ((CheckBox)settings.Controls.Find("CustomerRequired", true)[0]).Checked = true;
                ToolStrip pages = settings.Controls.OfType<ToolStrip>().Single();
                // Saving also updates BOLibrary.CustomerRequired in memory, without reopening.
                pages.Items["tsbSave"].PerformClick();
                Assert.True(BOLibrary.CustomerRequired);
            }

            // Reset in memory, so the check after reopening proves the value was read back from
            // the database.
            BOLibrary.CustomerRequired = false;
            using (MainForm form = MainWindowTests.Open(1))
            {
                Assert.True(BOLibrary.CustomerRequired);
                Department main = new Department();
                main.Read(1);
                // The default 1 passed here would come back if nothing had been saved, so "3"
                // shows the department-level save.
                Assert.Equal("3", DBAccess.GetAppSetting("TicketCopies", 1, null, main, null).Value);

                // Another department keeps its own settings.
                Department yard = new Department { Name = "Yard", Company = main.Company };
                yard.Write();
                Click(form, "configurationToolStripMenuItem");
                SettingsEx settings = Content<SettingsEx>();
                // Switching the current department and calling Reset reloads the page for Yard.
                // Yard has no saved values, so TicketCopies shows its default 1 and
                // CustomerRequired is unchecked.
                AppLibrary.CurrentDepartment = yard;
                settings.Reset();
                Assert.Equal("1", settings.Controls.Find("TicketCopies", true)[0].Text);
                Assert.False(((CheckBox)settings.Controls.Find("CustomerRequired", true)[0]).Checked);
            }
        }

        [Fact]
        public void SettingsOfTheCompanyThisComputerAndAllDepartmentsAreSavedAtTheLevelTheirReadersRead()
        {
            TestDatabase.Prepare();
            CashDrawer drawer = new CashDrawer { Name = "Till" };
            drawer.Write();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "configurationToolStripMenuItem");
                SettingsEx settings = Content<SettingsEx>();
                // A word in a number setting is refused, and nothing is written.
                settings.Controls.Find("CashDrawer", true)[0].Text = "x";
                // Save reports one message naming the field and the type Int32. Nothing is
                // written, so this computer's CashDrawer stays at its default 0.
                Assert.Equal(new[] { "CashDrawer: \"x\" is not a valid Int32." }, Messages(settings.Controls.OfType<ToolStrip>().Single().Items["tsbSave"].PerformClick));
                // The extra argument reads the setting stored for this computer's name.
                Assert.Equal("0", DBAccess.GetAppSetting("CashDrawer", 0, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment).Value);
                settings.Controls.Find("ReportsURL", true)[0].Text = "http://127.0.0.1/reports";
                settings.Controls.Find("CashDrawer", true)[0].Text = drawer.ID.ToString();
                settings.Controls.Find("Terminals", true)[0].Text = "127.0.0.1:9100";
                settings.Controls.OfType<ToolStrip>().Single().Items["tsbSave"].PerformClick();
                // After a valid save the values show at once: ReportsURL on AppLibrary, the drawer
                // on BOLibrary, and the terminal list once LoadTerminals rebuilds SocketClients.
                Assert.Equal("http://127.0.0.1/reports", AppLibrary.ReportsURL);
                Assert.Equal(drawer.ID, BOLibrary.CashDrawer.ID);
                ManagerLibrary.LoadTerminals();
                Assert.Equal(new[] { "127.0.0.1:9100" }, ManagerLibrary.SocketClients.Keys);

                Department main = AppLibrary.CurrentDepartment;
                // Moves to a new company and department, then reloads the settings. The reports
                // address belongs to the old company, so it becomes empty. The drawer is kept per
                // computer, so it stays, while another computer name reads 0. Terminals apply to
                // all departments, so one client remains.
                AppLibrary.CurrentCompany = new Company { Name = "Other" };
                AppLibrary.CurrentCompany.Write();
                AppLibrary.CurrentDepartment = new Department { Name = "Yard", Company = AppLibrary.CurrentCompany };
                AppLibrary.CurrentDepartment.Write();
                AppLibrary.SetApplicationSettings();
                Assert.Equal(string.Empty, AppLibrary.ReportsURL);
                Assert.Equal(drawer.ID, BOLibrary.CashDrawer.ID);
                Assert.Equal("0", DBAccess.GetAppSetting("CashDrawer", 0, null, null, null, "OTHER-PC").Value);
                ManagerLibrary.LoadTerminals();
                Assert.Single(ManagerLibrary.SocketClients);
            }
        }

        [Fact]
        public void WelcomeScreenItemsOpenTheSettingsOnTheirPages()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "showWelcomeScreenToolStripMenuItem");
                WelcomeScreen welcome = OpenForm<WelcomeScreen>();
                // Action is private. It takes an item caption and the word Action, and each call
                // docks the settings window on that item's page.
                MethodInfo action = typeof(WelcomeScreen).GetMethod("Action", BindingFlags.Instance | BindingFlags.NonPublic);

                action.Invoke(welcome, new object[] { "General Setup", "Action" });
                Assert.True(Content<SettingsEx>().Controls["tsbGeneral"].Visible);

                action.Invoke(welcome, new object[] { "Register Product", "Action" });
                SettingsEx settings = Content<SettingsEx>();
                Assert.True(settings.Controls["tsbLicense"].Visible);
                Assert.False(settings.Controls["tsbGeneral"].Visible);
                // The first label on the licence page carries the trial text and the days-left
                // figure.
                Label license = Descendants(settings.Controls["tsbLicense"]).OfType<Label>().First();
                Assert.Contains("Two-week trial", license.Text);
                Assert.Contains("Days left: " + ManagerLibrary.LicenseManagerEx.AvailableYearlyWeighings, license.Text);

                action.Invoke(welcome, new object[] { "Add a New Scale", "Action" });
                Assert.True(Content<SettingsEx>().Controls["tsbDevices"].Visible);
            }
        }

        [Fact]
        public void RegisterRenewAndNTEPEndInTheServersRefusal()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "configurationToolStripMenuItem");
                Control license = LicensePage();
                // Renew asks the server for prices, and the refusal comes back as one message.
                Assert.Equal(new[] { "Error retrieving prices!" }, Messages(() => Press(license, "Renew subscription")));

                Click(form, "upgradeToNTEPVersionToolStripMenuItem");
                NTEPAgreementForm ntep = OpenForm<NTEPAgreementForm>();
                Assert.Equal(new[] { "The registration was refused by the licence server." }, Messages(() => Press(ntep, "btnOK")));
                // After the refusal, UseNTEP stays False for the department.
                Assert.Equal("False", DBAccess.GetAppSetting("UseNTEP", false, null, BOLibrary.CurrentDepartment, null).Value);
            }

            List<string> messages = null;
            // Register runs on its own STA thread, which Windows Forms windows need. The messages
            // list is read only after Join, so no locking is needed.
            Thread thread = new Thread(() =>
            {
                MainForm form = MainWindowTests.Open(1);
                messages = Messages(() => Click(form, "registerToolStripMenuItem"));
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Equal(new[] { "The registration was refused by the licence server." }, messages);
            // CanRegister stays true after the refusal.
            Assert.True(ManagerLibrary.LicenseManager.CanRegister);
        }

        [Fact]
        public void SupportAgreementIsRecordedOnce()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "configurationToolStripMenuItem");
                Control license = LicensePage();
                Dialogs.Answer(() => Press(license, "Support agreement"), f => { Press(f, "I AGREE"); return DialogResult.None; });
                // The agreement is stored as 1 for the current user.
                Assert.Equal("1", DBAccess.GetAppSetting("SupportAgreement", "0", null, null, EDLibrary.CurrentUser).Value);

                // The second time, the agreement button is disabled and shows when the agreement
                // was made, so it cannot be recorded twice. The form is closed with Cancel.
                Dialogs.Answer(() => Press(license, "Support agreement"), f =>
                {
                    Assert.False(f.Controls["btnSupportAgreement"].Enabled);
                    Assert.StartsWith("Agreed to on: ", f.Controls["btnSupportAgreement"].Text);
                    return DialogResult.Cancel;
                });
            }
        }

        [Fact]
        public void BackupAfterTheAgreementWritesTheDatabaseToTheChosenFile()
        {
            TestDatabase.Prepare();
            // A unique temp file name keeps runs apart.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bak");
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "backupToolStripMenuItem");
                // Agreeing stores BackupAgreement for the user, and BackupForm opens next.
                Press(OpenForm<BackupAgreementForm>(), "BackupAgreeButton");
                Assert.Equal("1", DBAccess.GetAppSetting("BackupAgreement", "0", null, null, EDLibrary.CurrentUser).Value);

                BackupForm backup = OpenForm<BackupForm>();
                backup.Controls["txtFile"].Text = file;
                // Exactly one message is shown when the backup runs.
                Assert.Single(Messages(() => Press(backup, "btnOK")));
                Click(form, "backupToolStripMenuItem");
                // Once the user has agreed, the menu opens BackupForm directly, without the
                // agreement form.
                Assert.False(Application.OpenForms.OfType<BackupAgreementForm>().Any());
                OpenForm<BackupForm>().Close();
            }
            // The backup file must begin with the 15-character SQLite header text.
            Assert.Equal("SQLite format 3", new string(File.ReadAllText(file).Take(15).ToArray()));
            File.Delete(file);
        }

        [Fact]
        public void BackupShowsTheServersRefusalOfAnEmptyFileNameAndCancelClosesIt()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Click(form, "backupToolStripMenuItem");
                Press(OpenForm<BackupAgreementForm>(), "BackupAgreeButton");
                BackupForm backup = OpenForm<BackupForm>();
                // With the file name left empty, the server's error text comes back as the only
                // message.
                Assert.StartsWith("Invalid zero-length device name.", Assert.Single(Messages(() => Press(backup, "btnOK"))));
                Press(backup, "Cancel");
                // Cancel disposes the form, not just hides it.
                Assert.True(backup.IsDisposed);
            }
        }

        [Fact]
        public void AboutAndHelpShowTheVersionAndTheTopicsPage()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                string text = null;
                Dialogs.Answer(() => Click(form, "aboToolStripMenuItem"), f => { text = f.Controls["lblVersion"].Text; return DialogResult.OK; });
                // The about box must show the version of the assembly that holds MainForm.
                Assert.Contains(typeof(MainForm).Assembly.GetName().Version.ToString(), text);

                Click(form, "helpContentsToolStripMenuItem");
                // Help opens in a docked Browser whose Text is the address: HelpURL plus Help/, or
                // plus Ticket/Recipt for the receipt item.
                Assert.Equal(Properties.Settings.Default.HelpURL + "Help/", Content<Browser>().Text);
                Click(form, "reciptToolStripMenuItem");
                Assert.Equal(Properties.Settings.Default.HelpURL + "Ticket/Recipt", Content<Browser>().Text);
            }
        }

        [Fact]
        public void ConnectionDialogButtonsShowTheirCaptions()
        {
            // Built on a new DBConnectionStringSetting, and the test calls no
            // TestDatabase.Prepare.
            using (ConnectionStringEditor editor = new ConnectionStringEditor(new DBConnectionStringSetting()))
            {
                editor.Show();
                foreach (Button button in editor.Controls.OfType<Button>())
                    using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(button.Width, button.Height))
                    {
                        button.DrawToBitmap(image, new System.Drawing.Rectangle(0, 0, button.Width, button.Height));
                        // Searches the inner area, 4 pixels in from every edge to skip the border,
                        // for any pixel darker than brightness 0.3, which is taken as caption
                        // text. The button name labels a failure. A button narrower or shorter
                        // than 8 pixels makes Enumerable.Range throw.
                        Assert.True(Enumerable.Range(4, button.Width - 8).Any(x => Enumerable.Range(4, button.Height - 8).Any(y => image.GetPixel(x, y).GetBrightness() < 0.3f)), button.Name);
                    }
            }
        }
    }
}
