using System;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Common;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// A window listing the devices of one kind, one row per device with its reading, read every
    /// second while shown; a device that can't be read shows its error.
    /// </summary>
    public abstract class DeviceReadingsForm<T> : Content where T : Device
    {
        private readonly ListView m_List = new ListView { Dock = DockStyle.Fill, View = View.Details };
        private readonly Timer m_Timer = new Timer { Interval = 1000 };

        protected DeviceReadingsForm(string name, string text, string listName, string deviceCaption, string readingCaption)
        {
            HideOnClose = true;
            Name = name;
            Text = TabText = text;
            m_List.Name = listName;
            m_List.Columns.Add(deviceCaption, 150);
            m_List.Columns.Add(readingCaption, 100);
            Controls.Add(m_List);
            m_Timer.Tick += delegate { ShowReadings(); };
        }

        /// <summary>The device's reading as shown.</summary>
        protected abstract string Reading(T device);

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_Timer.Enabled = Visible;
            ShowReadings();
        }

        private void ShowReadings()
        {
            m_List.Items.Clear();
            foreach (T device in CTLLibrary.Devices.OfType<T>())
            {
                string reading;
                try
                {
                    reading = Reading(device);
                }
                catch (Exception ex)
                {
                    reading = ex.Message;
                }
                m_List.Items.Add(new ListViewItem(new[] { device.Name, reading }));
            }
        }
    }
}
