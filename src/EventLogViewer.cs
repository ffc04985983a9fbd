using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The event log window.
    /// </summary>
    public partial class EventLogViewer : Content
    {
        public EventLogViewer()
        {
            HideOnClose = true;
            Name = "EventLogViewer";
            Text = TabText = "Event Log";
        }
    }
}
