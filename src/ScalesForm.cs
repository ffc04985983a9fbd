using System;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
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

        /// <summary>
        /// Takes a message of the device controller or a terminal, its fields separated by '|' and
        /// its kind last. "target|ticket no|line|picture|PictureAquired" makes the picture the media
        /// of that line of the open ticket.
        /// </summary>
        public void OnSocketEventHandler(object sender, SocketMessageEventArgs e)
        {
            string[] s = e.Message.Replace(ManagerLibrary.EOF, string.Empty).Split('|');
            if (s[s.Length - 1] != "PictureAquired")
                throw new NotImplementedException();
            for (int i = 0; i < EDLibrary.EditedOrdersCollections.Count; i++)
            {
                Order order = EDLibrary.EditedOrdersCollections[i].EditedOrder;
                if (order.DepRunningNo.ToString() == s[1])
                    order.Lines[Convert.ToInt32(s[2])].Media.Add(new OrderMedia { MediaName = s[3] });
            }
        }
    }
}
