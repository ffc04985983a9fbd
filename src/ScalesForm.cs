using System;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The scales window: one row per scale with its weight, read every second, fed by the device
    /// controller and the terminals.
    /// </summary>
    public partial class ScalesForm : Content
    {
        private readonly ListView m_List = new ListView { Name = "lvScales", Dock = DockStyle.Fill, View = View.Details };
        private readonly Timer m_Timer = new Timer { Interval = 1000 };

        public ScalesForm()
        {
            HideOnClose = true;
            Name = "Scales";
            Text = TabText = "Scales";
            m_List.Columns.Add("Scale", 150);
            m_List.Columns.Add("Weight", 100);
            Controls.Add(m_List);
            m_Timer.Tick += delegate { ShowWeights(); };
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            m_Timer.Enabled = Visible;
            ShowWeights();
        }

        /// <summary>Shows each scale's weight, or the error of a scale that can't be read.</summary>
        private void ShowWeights()
        {
            m_List.Items.Clear();
            foreach (Scale scale in CTLLibrary.Devices.OfType<Scale>())
            {
                string weight;
                try
                {
                    weight = scale.Weight.ToString();
                }
                catch (Exception ex)
                {
                    weight = ex.Message;
                }
                m_List.Items.Add(new ListViewItem(new[] { scale.Name, weight }));
            }
        }

        public void OnSocketEventHandler(object sender, SocketMessageEventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
