using System;
using TelreTia.Common.AppManagement;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The scales window: one panel per scale, fed by the device controller and the terminals.
    /// </summary>
    public partial class ScalesForm : Content
    {
        public ScalesForm()
        {
            HideOnClose = true;
            Name = "Scales";
            Text = TabText = "Scales";
        }

        public void OnSocketEventHandler(object sender, SocketMessageEventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
