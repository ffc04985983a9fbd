/*
 * Runs the main window's device features end to end: the devices page of the settings, camera
 * pictures on a ticket's line media, RFID tags opening tickets, the moisture and log windows, and
 * the serial communication test. CTLLibrary.Devices and its devices file are static and shared, so
 * each test gets a fresh temp folder for the file and for the first scale's readings, and Dispose
 * puts back the saved list and path and deletes the folder. Devices take their input from files in
 * that folder, and the tests pump the message loop with Application.DoEvents so the program picks
 * it up. Dialogs.Answer runs an action, answers any message box and returns the messages' texts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Devices.Camera;
using TelreTia.Devices.Common;
using TelreTia.Devices.Controller;
using Xunit;

namespace Weighing_System.Tests
{
    /// <summary>
    /// Each test has its own devices file and folder; the controller's devices are put back after.
    /// </summary>
    public class DeviceTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the device list and its file path
        /// are saved before the constructor changes them.
        /// </summary>
        private readonly List<Device> m_Devices = CTLLibrary.Devices.ToList();
        private readonly string m_DevicesFile = CTLLibrary.DevicesFile;
        private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
        private readonly Scale m_Scale;

        public DeviceTests()
        {
            Directory.CreateDirectory(m_Folder);
            CTLLibrary.DevicesFile = Path.Combine(m_Folder, "devices.txt");
            // The test expects a starting scale; First throws if there is none.
            m_Scale = CTLLibrary.Devices.OfType<Scale>().First();
            m_Scale.ReadingFile = Path.Combine(m_Folder, "scale.txt");
        }

        public void Dispose()
        {
            // Some tests switch camera use on, so it is switched off again for the next test.
            EDLibrary.DeviceManagerUseCamera = false;
            CTLLibrary.Devices.Clear();
            CTLLibrary.Devices.AddRange(m_Devices);
            CTLLibrary.DevicesFile = m_DevicesFile;
            Directory.Delete(m_Folder, true);
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            // Depth-first: each child is followed by its own descendants, so Find returns the
            // first match in that order and throws when no control has the name.
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        private static T Find<T>(Control owner, string name) where T : Control
        {
            return Descendants(owner).OfType<T>().First(c => c.Name == name);
        }

        private Camera AddCamera(string name, int target)
        {
            Camera camera = new Camera { Name = name, PicturePath = Path.Combine(m_Folder, "Pictures"), MediaPath = Path.Combine(m_Folder, "Media") };
            // The property is chosen by number, so a target of 2 sets Target2, and it points at
            // the test's scale.
            typeof(Camera).GetProperty("Target" + target).SetValue(camera, new CameraTarget { Guid = m_Scale.Guid });
            CTLLibrary.Devices.Add(camera);
            return camera;
        }

        /// <summary>A database with a vehicle and a product, the main window and a new ticket with the product on a line.</summary>
        private static MainForm OpenTicket()
        {
            TestDatabase.Prepare();
            // The vehicle AB123 is what the RFID test's tag matches, and the product gives the
            // ticket a line to weigh.
            Engine.ExtecuteSQLReturnResult("INSERT INTO Vehicles (RegNo, CompanyID, RecordDeleted) VALUES ('AB123', 1, 0)");
            Engine.ExtecuteSQLReturnResult("INSERT INTO Products (Name, UnitPrice, VATPercent, Category, CompanyID, RecordDeleted) VALUES ('Sand', 0.01, 0, 0, 1, 0)");
            MainForm form = MainWindowTests.Open(1);
            // The add-order button opens a new ticket; any message box is answered OK.
            Dialogs.Answer(Dialogs.Field<ToolStripSplitButton>(form, "tsbAddOrder").PerformButtonClick, f => DialogResult.OK);
            // Index 1 is expected to be Sand, the only product inserted above.
            Input<ComboBox>("ProductID").SelectedIndex = 1;
            return form;
        }

        private static T Input<T>(string name) where T : Control
        {
            // Controls are looked up inside the active ticket editor only, so switching tickets
            // changes what Input finds.
            return Find<T>(EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditorControl, name);
        }

        private static List<OrderMedia> Media()
        {
            // Gathers the media of all lines of the active ticket.
            return EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditedOrder.Lines.SelectMany(l => l.Media).ToList();
        }

        /// <summary>Runs the program's loop until the reader has taken the tag written into its file.</summary>
        private static List<string> ReadTag(RFIDReader reader, string tag)
        {
            // Writing the file is the tag read; the loop waits until the reader has removed the
            // file, or 10 seconds pass, and one more DoEvents lets the messages that follow be
            // handled.
            File.WriteAllText(reader.ReadingFile, tag);
            return Dialogs.Answer(() =>
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (File.Exists(reader.ReadingFile) && watch.ElapsedMilliseconds < 10000)
                    Application.DoEvents();
                Application.DoEvents();
            }, f => DialogResult.OK);
        }

        /// <summary>The settings window, opened at its devices page by the welcome screen's "Add a New Scale".</summary>
        private static SettingsEx OpenDevicesPage()
        {
            // The welcome screen's handler is private, so it is called through reflection with the
            // action's text; Last picks the settings window just opened.
            typeof(WelcomeScreen).GetMethod("Action", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new WelcomeScreen(), new object[] { "Add a New Scale", "Action" });
            return EDLibrary.MainDockManager.Contents.OfType<SettingsEx>().Last();
        }

        private static void Pump(int milliseconds)
        {
            // Keeps handling messages for the given time so timers and refreshes can run.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
                Application.DoEvents();
        }

        [Fact]
        public void DevicesAddedOnTheDevicesPageOfTheWelcomeScreensAddAScaleAreReadAtTheNextStart()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                SettingsEx settings = OpenDevicesPage();
                Assert.True(settings.Controls["tsbDevices"].Visible);
                ComboBox types = Find<ComboBox>(settings, "cmbDeviceType");
                // With the single starting scale named Scale 1, these become Scale 2, Camera 1 and
                // RFIDReader 1.
                foreach (Type type in new[] { typeof(Scale), typeof(Camera), typeof(RFIDReader) })
                {
                    types.SelectedItem = type;
                    Find<Button>(settings, "btnAdd").PerformClick();
                }
                // Devices[1] is the new Scale 2 here, so the camera targets the scale that is
                // kept.
                CTLLibrary.Devices.OfType<Camera>().Single().Target1 = new CameraTarget { Guid = CTLLibrary.Devices[1].Guid };
                Find<ListBox>(settings, "lstDevices").SelectedItem = m_Scale;
                // Removing the starting scale leaves Scale 2 first in the list.
                Find<Button>(settings, "btnRemove").PerformClick();
                types.SelectedItem = typeof(MoistureReader);
                Find<Button>(settings, "btnAdd").PerformClick();
                settings.Close();

                // Load reads the devices file in the test folder, so the names, order, Guids and
                // the camera target must survive the round trip; the target that was never set
                // stays null.
                List<Device> read = CTLLibrary.Load();
                Assert.Equal(new[] { "Scale 2", "Camera 1", "RFIDReader 1", "MoistureReader 1" }, read.Select(d => d.Name));
                Assert.Equal(CTLLibrary.Devices.Select(d => d.Guid), read.Select(d => d.Guid));
                Assert.Equal(read[0].Guid, ((Camera)read[1]).Target1.Guid);
                Assert.Null(((Camera)read[1]).Target2);
            }
            // With no devices file, Load falls back to a single scale named Scale 1.
            File.Delete(CTLLibrary.DevicesFile);
            Assert.Equal("Scale 1", CTLLibrary.Load().Single().Name);
        }

        [Fact]
        public void PictureOfAWeighingBecomesTheLineMediaAndSavingOrFinishingRenamesItWithTheTicketNumber()
        {
            Camera camera = AddCamera("Cam", 1);
            using (MainForm form = OpenTicket())
            {
                // With camera use on, each weighing takes a picture with the cameras that target
                // the weighing scale.
                EDLibrary.DeviceManagerUseCamera = true;
                Input<Button>("btnFirstWeighing").PerformClick();
                string picture = Media().Single().MediaName;
                // The picture name begins with the camera's name and its target number, here Cam
                // on target 1.
                Assert.StartsWith("Cam_1_", picture);
                Assert.True(File.Exists(Path.Combine(camera.PicturePath, picture)));

                // Saving the ticket prefixes its number 1 to the name and moves the file from
                // PicturePath to MediaPath, leaving PicturePath empty.
                Dialogs.Field<ToolStripButton>(form, "tsbSaveOrder").PerformClick();
                Assert.Equal("1_" + picture, Media().Single().MediaName);
                Assert.True(File.Exists(Path.Combine(camera.MediaPath, "1_" + picture)));
                Assert.Empty(Directory.GetFiles(camera.PicturePath));

                // A picture taken after the first save is renamed when the ticket is finished; the first keeps its name.
                Input<Button>("btnSecondWeighing").PerformClick();
                // The ID is kept because finishing closes the editor; the order is then read back
                // from the database.
                int id = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditedOrder.ID;
                Dialogs.Field<ToolStripButton>(form, "tsbCloseOrder").PerformClick();
                Order order = new Order();
                order.Read(id);
                List<string> names = order.Lines.Single().Media.Select(m => m.MediaName).ToList();
                Assert.Equal(2, names.Count);
                Assert.Equal("1_" + picture, names[0]);
                // Every name has the ticket prefix and its file exists in MediaPath.
                Assert.True(names.All(n => n.StartsWith("1_Cam_1_") && File.Exists(Path.Combine(camera.MediaPath, n))));
                // Closes any editors left open, answering No to any message box.
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
            }
        }

        [Fact]
        public void PictureRequestIsTakenByTheCamerasThatTargetItsScaleOrBearItsName()
        {
            // Camera A targets the test's scale through Target2; camera B targets nothing and can
            // only be reached by its name.
            AddCamera("A", 2);
            CTLLibrary.Devices.Add(new Camera { Name = "B", PicturePath = Path.Combine(m_Folder, "Pictures") });
            using (MainForm form = OpenTicket())
            {
                // Camera use stays off in this test, so the weighing itself adds no picture.
                Input<Button>("btnFirstWeighing").PerformClick();
                Assert.Empty(Media());
                // The test expects pictures only from the scale's Guid (camera A) and from the
                // first B request; a last field of 0, an unknown name and a bare name add none.
                foreach (string request in new[] { m_Scale.Guid + "|0|0||1", "B|0|0||1", "B|0|0||0", "C|0|0||1", "B" })
                    EDLibrary.EditedOrdersCollections.OnActiveOrderPictureRequest(request);
                // The order of the media follows the order of the requests.
                Assert.Equal(new[] { "A_2_", "B_1_" }, Media().Select(m => m.MediaName.Substring(0, 4)));
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
            }
        }

        [Fact]
        public void PictureReachesTheTicketThatWeighedWhenAnotherTicketWasSavedWithItsNumber()
        {
            AddCamera("Cam", 1);
            using (MainForm form = OpenTicket())
            {
                EDLibrary.DeviceManagerUseCamera = true;
                MainOrderEditor first = EDLibrary.EditedOrdersCollections.GetActiveOrderEditor;
                // A second ticket is opened, weighed with camera use on and saved.
                Dialogs.Answer(Dialogs.Field<ToolStripSplitButton>(form, "tsbAddOrder").PerformButtonClick, f => DialogResult.OK);
                Input<ComboBox>("ProductID").SelectedIndex = 1;
                Input<Button>("btnFirstWeighing").PerformClick();
                Dialogs.Field<ToolStripButton>(form, "tsbSaveOrder").PerformClick();
                // The saved ticket gets the same running number as the first, still unsaved
                // ticket, so that number cannot tell the two apart.
                Assert.Equal(first.EditedOrder.DepRunningNo, EDLibrary.EditedOrdersCollections.GetActiveOrderEditor.EditedOrder.DepRunningNo);

                // The first ticket is made active again and weighed.
                first.ContentEditor.Show(EDLibrary.MainDockManager);
                Input<Button>("btnFirstWeighing").PerformClick();
                // A message from the scales form's socket handler brings the picture, and it must
                // go to the first ticket, which weighed last.
                Dialogs.Field<ScalesForm>(form, "m_ScalesForm").OnSocketEventHandler(null, new SocketMessageEventArgs("|0|0|x.jpg|Weight"));
                Assert.Single(Media());
                // The saved ticket keeps only the single picture from its own weighing.
                Assert.Single(EDLibrary.EditedOrdersCollections[1].EditedOrder.Lines.Single().Media);
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
            }
        }

        [Fact]
        public void TagOfAKnownVehicleOpensItsTicketAndAnUnknownTagIsReported()
        {
            RFIDReader reader = new RFIDReader { Name = "Gate", ReadingFile = Path.Combine(m_Folder, "tag.txt") };
            CTLLibrary.Devices.Add(reader);
            using (MainForm form = OpenTicket())
            {
                // With every ticket closed, the tag must open a new one.
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
                ReadTag(reader, "AB123");
                Assert.Equal(1, EDLibrary.EditedOrdersCollections.Count);
                Assert.Equal("AB123", Input<TextBox>("VehicleRegNo").Text);
                // The vehicle is filled in both as text and as the chosen vehicle.
                Assert.Equal("AB123", Input<ComboBox>("VehicleID").Text);

                // An unknown tag only gives the message; no ticket is opened.
                Assert.Equal(new[] { "No vehicle has the tag ZZ999." }, ReadTag(reader, "ZZ999"));
                Assert.Equal(1, EDLibrary.EditedOrdersCollections.Count);
                Dialogs.Field<ToolStripMenuItem>(form, "toolStripMenuItem2").PerformClick();
                // The readers window is given time to update before its first row is read.
                Pump(1500);
                ListViewItem row = Find<ListView>(Dialogs.Field<RFIDReadersForm>(form, "m_RFIDReaders"), "lvReaders").Items[0];
                // The row shows the reader's name and the last tag it read.
                Assert.Equal(new[] { "Gate", "ZZ999" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                Dialogs.Answer(EDLibrary.EditedOrdersCollections.CloseAll, f => DialogResult.No);
            }
        }

        [Fact]
        public void MoistureReadersWindowShowsEachReadersReading()
        {
            MoistureReader reader = new MoistureReader { Name = "Probe", ReadingFile = Path.Combine(m_Folder, "moisture.txt") };
            CTLLibrary.Devices.Add(reader);
            // The reading file is written before the main window opens, so the reading is there
            // when the window is shown.
            File.WriteAllText(reader.ReadingFile, "14.5");
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Dialogs.Field<ToolStripMenuItem>(form, "moistureReadersToolStripMenuItem").PerformClick();
                ListViewItem row = Find<ListView>(Dialogs.Field<MoistureReadersForm>(form, "m_MoistureReaderForm"), "lvReaders").Items[0];
                // 14.5m + " %" is formatted with the current culture, so the expected text matches
                // the window's decimal separator.
                Assert.Equal(new[] { "Probe", 14.5m + " %" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            }
        }

        [Fact]
        public void LogWindowListsTheEventsNewestFirstFromTheLoginOnAndRefreshes()
        {
            TestDatabase.Prepare();
            List<string> messages = new List<string>();
            // Logging in through the Login form writes the Login event that the log window is
            // expected to show.
            Assert.Equal(DialogResult.OK, Dialogs.Fill(new Login("default"), new Dictionary<string, string> { { "txtUserName", "admin" }, { "txtPassword", "admin" } }, DialogResult.OK, messages));
            using (MainForm form = MainWindowTests.Open(1))
            {
                Dialogs.Field<ToolStripMenuItem>(form, "logToolStripMenuItem").PerformClick();
                EventLogViewer log = Dialogs.Field<EventLogViewer>(form, "m_LogViewer");
                DataGridView grid = Find<DataGridView>(log, "dgvEvents");
                // Newest events come first, so the login is the top row.
                Assert.Equal("Login", grid.Rows[0].Cells["Title"].Value);
                Assert.Equal("admin", grid.Rows[0].Cells["UserName"].Value);

                ManagerLibrary.LogEventIntoDatabase(EventLogEntryType.Error, "Failure", "text", string.Empty, null, null, "PC");
                // The new error appears only after Refresh, and it comes above the login.
                log.Controls.OfType<ToolStrip>().Single().Items["tsbRefresh"].PerformClick();
                Assert.Equal(new object[] { "Failure", "Login" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Title"].Value));
                log.Close();
            }
        }

        [Fact]
        public void CommunicationTestOfTheDevicesPageOpensCentredWithEveryControlInsideListsThePortsAndReportsAPortThatCannotBeOpened()
        {
            TestDatabase.Prepare();
            using (MainForm form = MainWindowTests.Open(1))
            {
                Find<Button>(OpenDevicesPage(), "btnCommunicationTest").PerformClick();
                CommunicationTest test = EDLibrary.MainDockManager.Contents.OfType<CommunicationTest>().Last();
                // Every control's bounds must lie inside the window's client area.
                Assert.All(test.Controls.Cast<Control>(), c => Assert.True(test.ClientRectangle.Contains(c.Bounds), c.Name));
                // Centred on the main window with integer division: a 1000-pixel-wide form and a
                // 400-pixel-wide window give Left = form.Left + 300.
                Assert.Equal(new[] { form.Left + (form.Width - test.Width) / 2, form.Top + (form.Height - test.Height) / 2 }, new[] { test.Left, test.Top });
                SerialPort port = Dialogs.Field<SerialPort>(test, "serialPort");
                // The PortName list in the property description is expected to equal
                // SerialPort.GetPortNames.
                Assert.Equal(SerialPort.GetPortNames(), System.ComponentModel.TypeDescriptor.GetProperties(port)["PortName"].Converter.GetStandardValues().Cast<string>());

                port.PortName = Path.Combine(m_Folder, "ttyNone");
                // The expected text is whatever exception opening that missing port gives on this
                // platform.
                string expected = Assert.ThrowsAny<Exception>(() => new SerialPort(port.PortName).Open()).Message;
                CheckBox open = Find<CheckBox>(test, "checkBox2");
                Assert.Equal(new[] { expected }, Dialogs.Answer(() => open.Checked = true, f => DialogResult.OK));
                // Ticking the box reports that same message and leaves the box unticked.
                Assert.False(open.Checked);
                test.Close();
            }
        }
    }
}
