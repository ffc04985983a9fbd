/*
 * Dockable content that reads the Events table, excluding rows marked deleted, into a read-only
 * grid whose columns size to their contents. Data is loaded each time the window becomes visible
 * and whenever the Refresh button is clicked.
 */
using System;
using System.Windows.Forms;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The event log window: the Events rows, newest first, read again when shown and on Refresh.
    /// </summary>
    public partial class EventLogViewer : Content
    {
        private readonly DataGridView m_Grid = new DataGridView { Name = "dgvEvents", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells };

        public EventLogViewer()
        {
            // Closing hides the window instead of disposing it, so it can be shown again and
            // reloads when it becomes visible.
            HideOnClose = true;
            Name = "EventLogViewer";
            Text = TabText = "Event Log";
            ToolStrip tools = new ToolStrip();
            tools.Items.Add(new ToolStripButton("Refresh", null, delegate { ShowEvents(); }) { Name = "tsbRefresh" });
            Controls.Add(m_Grid);
            Controls.Add(tools);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                ShowEvents();
        }

        private void ShowEvents()
        {
            // ID is the second sort key, so events with the same creation time still come out in a
            // fixed newest-first order.
            m_Grid.DataSource = EDLibrary.ReadTable("SELECT RecordCreated AS Time, Title, Text, UserName, ComputerName AS Computer, Reference FROM Events WHERE RecordDeleted = 0 ORDER BY RecordCreated DESC, ID DESC");
        }
    }
}
