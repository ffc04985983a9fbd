using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The RFID readers window: one row per reader with the last tag read. The readers are read
    /// every second; a tag read opens a ticket filled from the vehicle whose registration number
    /// the tag holds.
    /// </summary>
    public partial class RFIDReadersForm : Content
    {
        private readonly ListView m_List = new ListView { Name = "lvReaders", Dock = DockStyle.Fill, View = View.Details };
        private readonly Timer m_Timer = new Timer { Interval = 1000, Enabled = true };

        public RFIDReadersForm()
        {
            HideOnClose = true;
            Name = "RFIDReaders";
            Text = TabText = "RFID Readers";
            m_List.Columns.Add("Reader", 150);
            m_List.Columns.Add("Last tag", 150);
            Controls.Add(m_List);
            m_Timer.Tick += delegate { ReadTags(); };
        }

        /// <summary>Reads the readers; no read starts while a ticket or a message of one is being opened.</summary>
        private void ReadTags()
        {
            m_Timer.Stop();
            foreach (RFIDReader reader in CTLLibrary.Devices.OfType<RFIDReader>())
            {
                string tag = reader.ReadTag();
                if (tag != null)
                    AddWeighing(tag);
            }
            m_Timer.Start();
            m_List.Items.Clear();
            foreach (RFIDReader reader in CTLLibrary.Devices.OfType<RFIDReader>())
                m_List.Items.Add(new ListViewItem(new[] { reader.Name, reader.LastTag }));
        }

        /// <summary>Opens a ticket with the vehicle of the tag, and its owner as the customer.</summary>
        private static void AddWeighing(string tag)
        {
            DataTable rows = EDLibrary.ReadTable("SELECT ID FROM Vehicles WHERE RegNo = @RegNo AND CompanyID = @CompanyID AND RecordDeleted = 0",
                "@RegNo", tag, "@CompanyID", BOLibrary.CurrentDepartment.Company.ID);
            if (rows.Rows.Count == 0)
            {
                MessageBox.Show("No vehicle has the tag " + tag + ".", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Vehicle vehicle = new Vehicle();
            vehicle.Read(Convert.ToInt32(rows.Rows[0]["ID"]));
            Order order = new Order { Vehicle = vehicle, VehicleRegNo = vehicle.RegNo };
            if (!vehicle.Owner.IsNew)
                order.Client = vehicle.Owner;
            ((MainForm)EDLibrary.MainDockManager.FindForm()).AddNewRFIDWeighing(order);
        }
    }
}
