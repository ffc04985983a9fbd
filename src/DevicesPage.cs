using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Common;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The devices page of the settings window: the devices of the device controller (scales,
    /// cameras, RFID and moisture readers, cash machines), added, edited and removed here and
    /// written into its devices file at each change; and the serial port communication test.
    /// </summary>
    public class DevicesPage : UserControl
    {
        private readonly ComboBox cmbDeviceType = new ComboBox { Name = "cmbDeviceType", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly ListBox lstDevices = new ListBox { Name = "lstDevices", Dock = DockStyle.Left, Width = 200 };
        private readonly PropertyGrid pgDevice = new PropertyGrid { Name = "pgDevice", Dock = DockStyle.Fill, ToolbarVisible = false };

        public DevicesPage()
        {
            Name = "DevicesPage";
            Size = new Size(700, 420);
            cmbDeviceType.Items.AddRange(typeof(Device).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Device)) && t.Namespace == typeof(CTLLibrary).Namespace).ToArray());
            cmbDeviceType.SelectedIndex = 0;
            FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tools.Controls.Add(cmbDeviceType);
            tools.Controls.Add(Command("btnAdd", "Add", delegate { Add((Device)Activator.CreateInstance((Type)cmbDeviceType.SelectedItem)); }));
            tools.Controls.Add(Command("btnRemove", "Remove", delegate { Remove(); }));
            tools.Controls.Add(Command("btnCommunicationTest", "Communication test", delegate { ShowCommunicationTest(); }));
            lstDevices.SelectedIndexChanged += delegate { pgDevice.SelectedObject = lstDevices.SelectedItem; };
            pgDevice.PropertyValueChanged += delegate { Changed(lstDevices.SelectedItem); };
            Controls.Add(pgDevice);
            Controls.Add(lstDevices);
            Controls.Add(tools);
            ShowDevices(null);
        }

        private static Button Command(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>Opens the serial port test, floating, sized and centred on the main window by its own SetSize.</summary>
        private static void ShowCommunicationTest()
        {
            SerialPortDescription.Register();
            CommunicationTest test = new CommunicationTest();
            test.Show(AppLibrary.MainDockManager, DockState.Float);
            test.SetSize();
        }

        /// <summary>Adds a device of the chosen kind, named after its kind and number.</summary>
        private void Add(Device device)
        {
            device.Name = cmbDeviceType.Text + " " + (CTLLibrary.Devices.Count(d => d.GetType() == device.GetType()) + 1);
            CTLLibrary.Devices.Add(device);
            Changed(device);
        }

        private void Remove()
        {
            if (lstDevices.SelectedItem == null)
                return;
            CTLLibrary.Devices.Remove((Device)lstDevices.SelectedItem);
            Changed(null);
        }

        private void Changed(object selected)
        {
            CTLLibrary.Save();
            ShowDevices(selected);
        }

        private void ShowDevices(object selected)
        {
            lstDevices.Items.Clear();
            lstDevices.Items.AddRange(CTLLibrary.Devices.ToArray());
            lstDevices.SelectedItem = selected;
            pgDevice.SelectedObject = selected;
        }
    }
}
