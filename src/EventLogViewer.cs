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
            Name = "EventLogViewer";
            Text = TabText = "Event Log";
        }
    }
}
