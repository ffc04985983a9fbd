using System;
using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    /// <summary>
    /// The scales window: one row per scale with its weight, read every second, fed by the device
    /// controller and the terminals.
    /// </summary>
    public partial class ScalesForm : DeviceReadingsForm<Scale>
    {
        public ScalesForm()
            : base("Scales", "Scales", "lvScales", "Scale", "Weight")
        {
        }

        protected override string Reading(Scale scale)
        {
            return scale.Weight.ToString();
        }

        /// <summary>
        /// Takes a message of the device controller or a terminal, its fields separated by '|' and
        /// its kind last. "target|ticket|line|picture|PictureAquired" makes the picture the media
        /// of that line of the open ticket (its place among the open tickets); other kinds are left.
        /// </summary>
        public void OnSocketEventHandler(object sender, SocketMessageEventArgs e)
        {
            string[] fields = e.Message.Replace(ManagerLibrary.EOF, string.Empty).Split('|');
            if (fields[fields.Length - 1] != "PictureAquired")
                return;
            for (int i = 0; i < EDLibrary.EditedOrdersCollections.Count; i++)
            {
                Order order = EDLibrary.EditedOrdersCollections[i].EditedOrder;
                if (i.ToString() == fields[1])
                    order.Lines[Convert.ToInt32(fields[2])].Media.Add(new OrderMedia { MediaName = fields[3] });
            }
        }
    }
}
