/*
 * Shows a start-up window of setup tasks, how-to videos and support entries, and turns a click on
 * an entry into an editor, a browser video, a mail draft or a dialog. On load it sizes and centres
 * itself, copies the user's show-at-startup setting into the checkbox and writes the user's name
 * and a stored date into the title. Each toggle of the checkbox writes the setting back at once. A
 * click on one of five support entries goes straight to Action, while any other entry pops up a
 * two-item menu whose items call Action with "Watch" or "Action". Action is the one dispatcher,
 * and every caller passes it the text of the list's first selected item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace Weighing_System
{
    /// <summary>
    /// Start-up window that lists setup tasks, how-to videos and support links. Each entry's Text
    /// is also the key used to dispatch its action, so the item text set in InitializeComponent
    /// must match the strings tested in WelcomeScreenLV_MouseClick and Action exactly.
    /// </summary>
    public class WelcomeScreen : Form
    {
        private CheckBox chkShowAtStartup;
        /// <summary>
        /// Holds the large icons; each list item refers to an image here by its position.
        /// </summary>
        private ImageList WelcomeLVImageList;
        private ListView WelcomeScreenLV;
        /// <summary>
        /// Pops up at the cursor for every entry that is not one of the five direct-action support
        /// entries.
        /// </summary>
        private ContextMenuStrip cmsWelcomeScreen;
        private ToolStripMenuItem tsmWatchVideo;
        private ToolStripMenuItem tsmAction;
        /// <summary>
        /// Null until WelcomeScreen_Load fetches it. After that, the same object is read into the
        /// checkbox and rewritten on every toggle.
        /// </summary>
        private AppSetting m_ShowWelcomeScreen = null;
        /// <summary>
        /// Owns the image list and the context menu, which are created with this container, so
        /// Dispose releases them through it.
        /// </summary>
        private IContainer components = null;
        public WelcomeScreen()
        {
            // Creates the controls and wires the handlers. The stored setting is not read here but
            // later, in WelcomeScreen_Load.
            InitializeComponent();
        }

        #region Events
        private void WelcomeScreen_Load(object sender, EventArgs e)
        {
            // This outer size replaces the 597x408 client size set by the designer.
            this.Size = new System.Drawing.Size(680, 600);
            // Centres the form on the primary screen's working area using only its width and
            // height. For example, a 1920x1040 working area gives X = (1920 - 680) / 2 = 620 and Y
            // = (1040 - 600) / 2 = 220.
            this.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);

            // The returned object is kept in m_ShowWelcomeScreen so that
            // chkShowAtStartup_CheckedChanged can update and write the same setting. It must be
            // assigned before the next line, because that line can raise the handler.
            m_ShowWelcomeScreen = DBAccess.GetAppSetting("ShowWelcomeScreen", true, null, null, TelreTia.Common.Editors.EDLibrary.CurrentUser);
            // If the stored value differs from the designer default of checked, this raises
            // CheckedChanged, which writes the same value straight back. The value is parsed with
            // Convert.ToBoolean, which accepts "True" or "False" in any case and throws
            // FormatException on any other text.
            this.chkShowAtStartup.Checked = Convert.ToBoolean(m_ShowWelcomeScreen.Value);

            // The date and time come from the current user's "RecordEdited" field. Both are
            // formatted in the short form of the current culture.
            this.Text = "Welcome " + TelreTia.Common.Editors.EDLibrary.CurrentUser.Name + "!  Last login: " + TelreTia.Common.Editors.EDLibrary.CurrentUser["RecordEdited"].ValueAsDate().ToShortDateString() + " " + TelreTia.Common.Editors.EDLibrary.CurrentUser["RecordEdited"].ValueAsDate().ToShortTimeString();
        }

        private void chkShowAtStartup_CheckedChanged(object sender, EventArgs e)
        {
            // bool.ToString() stores "True" or "False", which Convert.ToBoolean in
            // WelcomeScreen_Load reads back.
            m_ShowWelcomeScreen.Value = chkShowAtStartup.Checked.ToString();
            // The setting is written on every toggle rather than when the form closes.
            m_ShowWelcomeScreen.Write();
        }

        private void WelcomeScreenLV_MouseClick(object sender, MouseEventArgs e)
        {
            // Takes the first selected item as the clicked entry; the click has already made it
            // the selection.
            String selection = this.WelcomeScreenLV.SelectedItems[0].Text;
            // These five entries have one fixed effect each, so they skip the menu and Action
            // ignores the second argument for them.
            if (selection == "Purchase Weighing Card" || selection == "Contact Support" || selection == "Visit Website" || selection == "About" || selection == "View Settings")
            {
                this.Action(selection, "");
            }
            else
            {
                // Cursor.Position is in screen coordinates, which is what
                // ContextMenuStrip.Show(Point) expects, so the menu opens under the pointer.
                cmsWelcomeScreen.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Runs after the menu closes. The list selection is unchanged, so SelectedItems[0] is
        /// still the entry that opened the menu.
        /// </summary>
        private void tsmWatchVideo_MouseUp(object sender, MouseEventArgs e)
        {
            // Any second argument other than "Action" makes Action open the entry's video.
            this.Action(this.WelcomeScreenLV.SelectedItems[0].Text, "Watch");
        }

        private void tsmAction_MouseUp(object sender, MouseEventArgs e)
        {
            // "Action" makes Action open the editor or form for the entry, subject to its
            // permission check.
            this.Action(this.WelcomeScreenLV.SelectedItems[0].Text, "Action");
        }
        #endregion

        #region Methods
        /// <summary>
        /// cmSelection "Action" opens the matching editor, but only when the user's permission for
        /// that editor is not NoAccess. If the permission is missing, nothing happens and no
        /// message is shown. Any other cmSelection value plays the video. Entries without a video
        /// or editor choice ignore cmSelection.
        /// </summary>
        private void Action(String selection, String cmSelection)
        {
            // Matching is exact and case-sensitive. Text that matches no case does nothing and
            // returns.
            switch (selection)
            {
                case "General Setup":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Settings) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            // The owner is the form that hosts the main dock manager. The 'as'
                            // cast yields null if that form is not a MainForm.
                            SettingsEx settings = new SettingsEx(TelreTia.Common.Editors.EDLibrary.MainDockManager.FindForm() as MainForm);
                            // Opens the settings editor as a document tab in the main dock
                            // manager.
                            settings.Show(TelreTia.Common.Editors.EDLibrary.MainDockManager, TelreTia.Common.UIControls.DockState.Document);
                            // TopMost is set after Show, on the instance that is already shown.
                            settings.TopMost = true;
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=05wZNQNzcTU&hd=1");
                    break;
                // Opens the link whatever the second argument is.
                case "Purchase Weighing Card":
                    System.Diagnostics.Process.Start("http://www.vendor.example/Webshop.html");
                    break;
                case "Register Product":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Settings) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            SettingsEx settings = new SettingsEx(TelreTia.Common.Editors.EDLibrary.MainDockManager.FindForm() as MainForm);
                            settings.Show(TelreTia.Common.Editors.EDLibrary.MainDockManager, TelreTia.Common.UIControls.DockState.Document);
                            // Same as General Setup, plus ChangeSelectedTSDefault with the name
                            // string, called after Show on the shown instance.
                            settings.ChangeSelectedTSDefault("tsbLicense");
                            settings.TopMost = true;
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=iP6LjrpiAqU&hd=1");
                    break;
                case "Add a New Profile":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.UserGroups) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            // The selector receives the same Editors value that the permission
                            // check used.
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.UserGroups);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=Uf5Qq54WXI0&hd=1");
                    break;
                case "Add a New User":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Users) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Users);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=S5NhpHTqSSQ&hd=1");
                    break;
                case "Add a New Scale":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Settings) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            SettingsEx settings = new SettingsEx(TelreTia.Common.Editors.EDLibrary.MainDockManager.FindForm() as MainForm);
                            settings.Show(TelreTia.Common.Editors.EDLibrary.MainDockManager, TelreTia.Common.UIControls.DockState.Document);
                            // Same pattern as Register Product, but passes "tsbDevices" to
                            // ChangeSelectedTSDefault.
                            settings.ChangeSelectedTSDefault("tsbDevices");
                            settings.TopMost = true;
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=HImJBy0lpZo&hd=1");
                    break;
                case "Add a New Weighing":
                    // Unlike the other editor entries, this one has no permission check. It calls
                    // AddNewWeighing on the main form directly.
                    if (cmSelection == "Action")
                        (TelreTia.Common.Editors.EDLibrary.MainDockManager.FindForm() as MainForm).AddNewWeighing();
                    else
                    {
                        // The video depends on the current department: Retail gets one link and
                        // every other business type gets the other.
                        if (TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Retail)
                            System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=56YXzIxGY3w&hd=1");
                        else
                            System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=JfwIHIzoO7A&hd=1");
                    }
                    break;
                case "Add a New Customer":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Customers) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Customers);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=_8J80bi8lQc&hd=1");
                    break;
                case "Add a New Vehicle":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Vehicles) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Vehicles);
                        }
                    }
                    else
                    {
                        // Same Retail-versus-other video choice as Add a New Weighing.
                        if (TelreTia.Common.BusinessObjects.BOLibrary.CurrentDepartment.BusinessType == BusinessTypes.Retail)
                            System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=6NMLtAfxFd0&hd=1");
                        else
                            System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=Y7YVpkqGGw0&hd=1");
                    }
                    break;
                case "Add a New Hauler":
                    if (cmSelection == "Action")
                    {
                        // Haulers use the Customers permission and selector, the same as Add a New
                        // Customer.
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Customers) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Customers);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=8giWWVCE67c&hd=1");
                    break;
                case "Add a New Supplier":
                    if (cmSelection == "Action")
                    {
                        // Suppliers also use the Customers permission and selector.
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Customers) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Customers);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/embed/hDb3r6Ztt8s?hd=1");
                    break;
                case "Add a New Product":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Products) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Products);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=G2fRq_WJ7_M&hd=1");
                    break;
                case "Add a New Company":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Companies) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Companies);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=SQdVKVYPb3I&hd=1");
                    break;
                case "Add a New Department":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Departments) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Departments);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=PGK3QBOqz1M&hd=1");
                    break;
                case "Add a New Card":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Cards) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Cards);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=2Fwj2-H0qXM&hd=1");
                    break;
                case "Create a Report":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Reports) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            // The reports viewer opens as a separate window at a fixed 1032x775
                            // size instead of being docked like the settings editor.
                            TelreTia.Common.Editors.ReportsViewer rv = new TelreTia.Common.Editors.ReportsViewer();
                            rv.Size = new System.Drawing.Size(1032, 775);
                            rv.Show();
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=qMurlo5uuwE&hd=1");
                    break;
                case "Add a New Project":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Projects) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.Projects);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=4Ts608zJ3W8&hd=1");
                    break;
                case "Add a New Price List":
                    if (cmSelection == "Action")
                    {
                        if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.PriceSheets) != TelreTia.Common.Editors.Permissions.NoAccess)
                        {
                            AppLibrary.ShowSelector(TelreTia.Common.Editors.Editors.PriceSheets);
                        }
                    }
                    else
                        System.Diagnostics.Process.Start("http://www.youtube.com/watch?v=4Icy80TOks8&hd=1");
                    break;
                case "Contact Support":
                    // Builds a mailto URI that carries a subject line. Process.Start passes it to
                    // the system's mail handler.
                    string mailto = "mailto:" + "help" + "@" + "vendor.example" + "?" + "subject" + "=" + "Vendor Support Request";
                    System.Diagnostics.Process.Start(mailto);
                    break;
                case "Visit Website":
                    System.Diagnostics.Process.Start("http://vendor.example");
                    break;
                case "About":
                    About about = new About();
                    // Shown modally, so the welcome screen waits until the About dialog is closed.
                    about.ShowDialog();
                    break;
                case "View Settings":
                    // This is the only editor entry that never looks at the second argument. It
                    // always tries to open the settings editor, with the same permission check as
                    // General Setup.
                    if (TelreTia.Common.Editors.EDLibrary.GetPermission(TelreTia.Common.Editors.Editors.Settings) != TelreTia.Common.Editors.Permissions.NoAccess)
                    {
                        SettingsEx settings = new SettingsEx(TelreTia.Common.Editors.EDLibrary.MainDockManager.FindForm() as MainForm);
                        settings.Show(TelreTia.Common.Editors.EDLibrary.MainDockManager, TelreTia.Common.UIControls.DockState.Document);
                        settings.TopMost = true;
                    }
                    break;
            }
            return;
        }
        #endregion

        private void WelcomeScreenLV_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #region Component Designer generated code

        #region Constructor and Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Form then disposes the controls added to it, including the list view and
            // the checkbox.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Items 13 to 16 form the support group and match the direct-action names in
        /// WelcomeScreenLV_MouseClick. Image indexes point into WelcomeLVImageList, so reordering its
        /// images changes the icons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeScreen));
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("1. Getting Started", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("2. How-To Videos", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("3. Product Information / Support", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("Purchase Weighing Card", 45);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Register Product", 3);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Add a New User", 7);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Add a New Profile", 8);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("General Setup", 23);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Add a New Scale", 13);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem("Add a New Weighing", 19);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem("Add a New Customer", 14);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem("Add a New Vehicle", 41);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("Add a New Product", 35);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("Add a New Card", 20);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("Create a Report", 37);
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem("Contact Support", 5);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem(new string[] {
            "Visit Website"}, 2, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem("About", 1);
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem("View Settings", 23);
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem("Add a New Company", 11);
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem("Add a New Department", 10);
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem("Add a New Project", 46);
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem("Add a New Price List", 47);
            this.chkShowAtStartup = new System.Windows.Forms.CheckBox();
            this.WelcomeLVImageList = new System.Windows.Forms.ImageList(this.components);
            this.WelcomeScreenLV = new System.Windows.Forms.ListView();
            this.cmsWelcomeScreen = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmWatchVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAction = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsWelcomeScreen.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkShowAtStartup
            // 
            this.chkShowAtStartup.AutoSize = true;
            this.chkShowAtStartup.Checked = true;
            this.chkShowAtStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowAtStartup.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.chkShowAtStartup.Location = new System.Drawing.Point(0, 391);
            this.chkShowAtStartup.Name = "chkShowAtStartup";
            this.chkShowAtStartup.Size = new System.Drawing.Size(597, 17);
            this.chkShowAtStartup.TabIndex = 0;
            this.chkShowAtStartup.Text = "Show at startup (Welcome Screen can be found in Help, Show Welcome Screen)";
            this.chkShowAtStartup.UseVisualStyleBackColor = true;
            this.chkShowAtStartup.CheckedChanged += new System.EventHandler(this.chkShowAtStartup_CheckedChanged);
            // 
            // WelcomeLVImageList
            // 
            this.WelcomeLVImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("WelcomeLVImageList.ImageStream")));
            this.WelcomeLVImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.WelcomeLVImageList.Images.SetKeyName(0, "TelreTia.jpg");
            this.WelcomeLVImageList.Images.SetKeyName(1, "Info-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(2, "Internet-Explorer-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(3, "Keys-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(4, "Mail-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(5, "Redesign-icon.png");
            this.WelcomeLVImageList.Images.SetKeyName(6, "TelreTia_logo.png");
            this.WelcomeLVImageList.Images.SetKeyName(7, "User-add-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(8, "Users-Group-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(9, "WMP-64.png");
            this.WelcomeLVImageList.Images.SetKeyName(10, "retail-shop-icon.png");
            this.WelcomeLVImageList.Images.SetKeyName(11, "commercial-building-icon.png");
            this.WelcomeLVImageList.Images.SetKeyName(12, "TruckYellow-48x48.png");
            this.WelcomeLVImageList.Images.SetKeyName(13, "scale_icon.svg.png");
            this.WelcomeLVImageList.Images.SetKeyName(14, "boss-icon.png");
            this.WelcomeLVImageList.Images.SetKeyName(15, "Report-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(16, "Truck-48.png");
            this.WelcomeLVImageList.Images.SetKeyName(17, "suppliers_icon.gif");
            this.WelcomeLVImageList.Images.SetKeyName(18, "weight.png");
            this.WelcomeLVImageList.Images.SetKeyName(19, "AddOrder.png");
            this.WelcomeLVImageList.Images.SetKeyName(20, "Card.png");
            this.WelcomeLVImageList.Images.SetKeyName(21, "Client.png");
            this.WelcomeLVImageList.Images.SetKeyName(22, "Close.png");
            this.WelcomeLVImageList.Images.SetKeyName(23, "Configuration.png");
            this.WelcomeLVImageList.Images.SetKeyName(24, "connected_data.jpg");
            this.WelcomeLVImageList.Images.SetKeyName(25, "database2.png");
            this.WelcomeLVImageList.Images.SetKeyName(26, "Email Send.png");
            this.WelcomeLVImageList.Images.SetKeyName(27, "Exit.png");
            this.WelcomeLVImageList.Images.SetKeyName(28, "FinishOrder.png");
            this.WelcomeLVImageList.Images.SetKeyName(29, "Help.png");
            this.WelcomeLVImageList.Images.SetKeyName(30, "Home.ico");
            this.WelcomeLVImageList.Images.SetKeyName(31, "MediaToEmail16.png");
            this.WelcomeLVImageList.Images.SetKeyName(32, "MediaToEmail32.png");
            this.WelcomeLVImageList.Images.SetKeyName(33, "PrinterAndEmail.png");
            this.WelcomeLVImageList.Images.SetKeyName(34, "PrinterStart.png");
            this.WelcomeLVImageList.Images.SetKeyName(35, "Product.png");
            this.WelcomeLVImageList.Images.SetKeyName(36, "ProjectTypes.png");
            this.WelcomeLVImageList.Images.SetKeyName(37, "Reports.png");
            this.WelcomeLVImageList.Images.SetKeyName(38, "Save.png");
            this.WelcomeLVImageList.Images.SetKeyName(39, "SaveAll.png");
            this.WelcomeLVImageList.Images.SetKeyName(40, "TelreTiaRepl.png");
            this.WelcomeLVImageList.Images.SetKeyName(41, "Vehicle.png");
            this.WelcomeLVImageList.Images.SetKeyName(42, "Web.Reports.png");
            this.WelcomeLVImageList.Images.SetKeyName(43, "Weighing.png");
            this.WelcomeLVImageList.Images.SetKeyName(44, "WeighingCard.jpg");
            this.WelcomeLVImageList.Images.SetKeyName(45, "iconCheckout.png");
            this.WelcomeLVImageList.Images.SetKeyName(46, "Bulldozer.png");
            this.WelcomeLVImageList.Images.SetKeyName(47, "Shrinking Money.png");
            // 
            // WelcomeScreenLV
            // 
            this.WelcomeScreenLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.WelcomeScreenLV.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
            this.WelcomeScreenLV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WelcomeScreenLV.BackgroundImage = Weighing_System.Properties.Resources.new_welcome_bottom;
            this.WelcomeScreenLV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listViewGroup1.Header = "1. Getting Started";
            listViewGroup1.Name = "GettingStartedGroup";
            listViewGroup2.Header = "2. How-To Videos";
            listViewGroup2.Name = "HowToVideosGroup";
            listViewGroup3.Header = "3. Product Information / Support";
            listViewGroup3.Name = "ProductInfoGroup";
            this.WelcomeScreenLV.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2,
            listViewGroup3});
            this.WelcomeScreenLV.HideSelection = false;
            listViewItem1.Group = listViewGroup1;
            listViewItem2.Group = listViewGroup1;
            listViewItem3.Group = listViewGroup1;
            listViewItem4.Group = listViewGroup1;
            listViewItem5.Group = listViewGroup2;
            listViewItem6.Group = listViewGroup2;
            listViewItem7.Group = listViewGroup2;
            listViewItem8.Group = listViewGroup2;
            listViewItem9.Group = listViewGroup2;
            listViewItem10.Group = listViewGroup2;
            listViewItem11.Group = listViewGroup2;
            listViewItem12.Group = listViewGroup2;
            listViewItem13.Group = listViewGroup3;
            listViewItem14.Group = listViewGroup3;
            listViewItem15.Group = listViewGroup3;
            listViewItem16.Group = listViewGroup3;
            listViewItem17.Group = listViewGroup2;
            listViewItem18.Group = listViewGroup2;
            listViewItem19.Group = listViewGroup2;
            listViewItem20.Group = listViewGroup2;
            this.WelcomeScreenLV.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20});
            this.WelcomeScreenLV.LargeImageList = this.WelcomeLVImageList;
            this.WelcomeScreenLV.Location = new System.Drawing.Point(0, 74);
            this.WelcomeScreenLV.Margin = new System.Windows.Forms.Padding(0);
            this.WelcomeScreenLV.Name = "WelcomeScreenLV";
            this.WelcomeScreenLV.Size = new System.Drawing.Size(597, 317);
            this.WelcomeScreenLV.TabIndex = 1;
            this.WelcomeScreenLV.UseCompatibleStateImageBehavior = false;
            this.WelcomeScreenLV.SelectedIndexChanged += new System.EventHandler(this.WelcomeScreenLV_SelectedIndexChanged);
            this.WelcomeScreenLV.MouseClick += new System.Windows.Forms.MouseEventHandler(this.WelcomeScreenLV_MouseClick);
            // 
            // cmsWelcomeScreen
            // 
            this.cmsWelcomeScreen.BackColor = System.Drawing.Color.AliceBlue;
            this.cmsWelcomeScreen.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmWatchVideo,
            this.tsmAction});
            this.cmsWelcomeScreen.Name = "cmsWelcomeScreen";
            this.cmsWelcomeScreen.Size = new System.Drawing.Size(156, 48);
            // 
            // tsmWatchVideo
            // 
            this.tsmWatchVideo.Name = "tsmWatchVideo";
            this.tsmWatchVideo.Size = new System.Drawing.Size(155, 22);
            this.tsmWatchVideo.Text = "Watch Video";
            this.tsmWatchVideo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsmWatchVideo_MouseUp);
            // 
            // tsmAction
            // 
            this.tsmAction.Name = "tsmAction";
            this.tsmAction.Size = new System.Drawing.Size(155, 22);
            this.tsmAction.Text = "Perform Action";
            this.tsmAction.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tsmAction_MouseUp);
            // 
            // WelcomeScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = Weighing_System.Properties.Resources.new_welcome;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(597, 408);
            this.Controls.Add(this.WelcomeScreenLV);
            this.Controls.Add(this.chkShowAtStartup);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WelcomeScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Welcome Screen";
            this.Load += new System.EventHandler(this.WelcomeScreen_Load);
            this.cmsWelcomeScreen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
