using System;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The moisture readers window: one row per reader with its reading, read every second.
    /// </summary>
    public partial class MoistureReadersForm : Content
    {
        private readonly ListView m_List = new ListView { Name = "lvReaders", Dock = DockStyle.Fill, View = View.Details };
        private readonly Timer m_Timer = new Timer { Interval = 1000 };

        public MoistureReadersForm()
        {
            HideOnClose = true;
            Name = "MoistureReaders";
            Text = TabText = "Moisture Readers";
            m_List.Columns.Add("Reader", 150);
            m_List.Columns.Add("Moisture", 100);
            Controls.Add(m_List);
            m_Timer.Tick += delegate { ShowReadings(); };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_Timer.Enabled = Visible;
            ShowReadings();
        }

        /// <summary>Shows each reader's reading, or the error of a reader that can't be read.</summary>
        private void ShowReadings()
        {
            m_List.Items.Clear();
            foreach (MoistureReader reader in CTLLibrary.Devices.OfType<MoistureReader>())
            {
                string moisture;
                try
                {
                    moisture = reader.Moisture + " %";
                }
                catch (Exception ex)
                {
                    moisture = ex.Message;
                }
                m_List.Items.Add(new ListViewItem(new[] { reader.Name, moisture }));
            }
        }
    }
}
