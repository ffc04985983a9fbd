/*
 * Shows the saved database connections in a four-column list and opens the connection editor to
 * add or change one. LoadConnections fills the list and tags each row with its
 * DBConnectionStringSetting. The rows come from the local connection strings or, when UseWS is
 * set, from the Connectivity service at WebServiceURL. Add, Edit and a double-click all go through
 * Edit, which runs the editor modally and reloads the list on any result but Cancel, so the rows
 * show what was last saved. Close answers OK for callers that show this window as a dialog.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Lists the saved database connections; a connection is added, edited or deleted through the
    /// connection editor. Shown docked in the main window, or as a dialog before it exists.
    /// </summary>
    public partial class ManageConnections : Content
    {
        /// <summary>
        /// Each row holds name, server, database and user, in that column order, and its Tag is the
        /// setting that Edit opens.
        /// </summary>
        private readonly ListView lvConnections;

        public ManageConnections(string webServiceURL)
        {
            WebServiceURL = webServiceURL;
            Text = TabText = "Connections";
            ClientSize = new Size(684, 361);
            StartPosition = FormStartPosition.CenterScreen;

            lvConnections = new ListView
            {
                Name = "lvConnections",
                View = View.Details,
                FullRowSelect = true,
                HideSelection = false,
                MultiSelect = false,
                Location = new Point(12, 12),
                Size = new Size(660, 306),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };
            lvConnections.Columns.Add("Name", 160);
            lvConnections.Columns.Add("Server", 180);
            lvConnections.Columns.Add("Database", 160);
            lvConnections.Columns.Add("User", 140);
            // A double-click reuses the Edit handler, so it edits whichever row is selected at
            // that moment.
            lvConnections.DoubleClick += new EventHandler(btnEdit_Click);

            // All buttons sit at y 326, below the list, which ends at 12 + 306 = 318; Close at x
            // 597 ends at 672, the same right edge as the list.
            Button btnAdd = NewButton("btnAdd", "Add", 12, AnchorStyles.Bottom | AnchorStyles.Left);
            Button btnEdit = NewButton("btnEdit", "Edit", 93, AnchorStyles.Bottom | AnchorStyles.Left);
            Button btnClose = NewButton("btnClose", "Close", 597, AnchorStyles.Bottom | AnchorStyles.Right);
            btnAdd.Click += new EventHandler(btnAdd_Click);
            btnEdit.Click += new EventHandler(btnEdit_Click);
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { lvConnections, btnAdd, btnEdit, btnClose });
            // Escape performs the Close button's click, so it also answers OK.
            CancelButton = btnClose;

            // The list is filled and its first row selected before the window is shown, so Edit
            // works at once.
            LoadConnections();
        }

        public string WebServiceURL { get; private set; }

        public string DatabaseStructureFile { get; set; }

        /// <summary>
        /// Fills the list with the saved connections, each item's Tag its setting: those of the
        /// Connectivity service at WebServiceURL when the program logs in through it (UseWS).
        /// </summary>
        public void LoadConnections()
        {
            lvConnections.Items.Clear();
            IEnumerable<DBConnectionStringSetting> settings = DBConnectionStringSetting.AllConnections();
            // With UseWS the local settings read just above are replaced by the service's. The
            // service call runs inside the using block, and only the wrapping of each entry in a
            // DBConnectionStringSetting is left to the foreach below.
            if (Properties.Settings.Default.UseWS)
                using (Connectivity.Connectivity service = new Connectivity.Connectivity { Url = WebServiceURL })
                    settings = AppLibrary.ConvertToConnectionStringSettingsCollection(service.GetConnectionStrings()).Cast<ConnectionStringSettings>().Select(cs => new DBConnectionStringSetting(cs));
            foreach (DBConnectionStringSetting setting in settings)
            {
                ListViewItem item = new ListViewItem(new string[] { setting.Name, setting.DataSource, setting.InitialCatalog, setting.UserID });
                item.Tag = setting;
                lvConnections.Items.Add(item);
            }
            // Selecting the first row lets Edit act without a click; an empty list leaves nothing
            // selected, and Edit then does nothing.
            if (lvConnections.Items.Count > 0)
                lvConnections.Items[0].Selected = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new, empty setting goes through the same editor and appears in the list once the
            // editor saves it and the list reloads.
            Edit(new DBConnectionStringSetting());
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Without a selection, for example on an empty list, nothing happens.
            if (lvConnections.SelectedItems.Count > 0)
                Edit((DBConnectionStringSetting)lvConnections.SelectedItems[0].Tag);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Edits the setting in the connection editor (OK saves it, Delete removes it), then reloads the list.
        /// </summary>
        private void Edit(DBConnectionStringSetting setting)
        {
            using (ConnectionStringEditor editor = new ConnectionStringEditor(setting))
            {
                // Only with UseWS is this window handed to the editor through _mc.
                if (Properties.Settings.Default.UseWS)
                    editor._mc = this;
                // Any result but Cancel, whether the editor saved or deleted, reloads the list
                // from its source.
                if (editor.ShowDialog(this) != DialogResult.Cancel)
                    LoadConnections();
            }
        }

        private static Button NewButton(string name, string text, int left, AnchorStyles anchor)
        {
            return new Button { Name = name, Text = text, Location = new Point(left, 326), Size = new Size(75, 23), Anchor = anchor };
        }
    }
}
