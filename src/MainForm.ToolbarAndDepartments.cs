/*
 * Handles the main toolbar and menu commands, rebuilds docked windows from their saved names,
 * keeps the camera indicator in the status bar up to date, and manages which company and
 * department are current. Most toolbar handlers just open a selector. The print handlers act only
 * on a finished current order, and choose the StimulSoft path when the configured template file
 * name ends in "mrt". A company change reloads the allowed departments and selects the first one.
 * A department change closes all edited orders, points every selector at the new company or
 * department through SetCompanyOnContents, and reloads culture and application settings. Both
 * combo handlers do nothing until form load has set m_LoadSuccesfully.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using TelreTia.Common.Cryptography;
using TelreTia.Common.AppManagement;
using TelreTia.Common.Editors;
using TelreTia.Common.DBEngine;
using TelreTia.Common.UIControls;
using TelreTia.Common.RemoteOrders;
using TelreTia.Common.BusinessObjects;
using TelreTia.Devices.Common;
using TelreTia.Devices.Camera;
using Weighing_System.Properties;
using TelreTia.Common.Settings;
using TelreTia.Common.iW8Sync;
using TelreTia.Devices.Controller;

namespace Weighing_System
{
    public partial class MainForm : TelreTia.Common.UIControls.Content, TelreTia.Common.Editors.IUICustomize
    {
        #region Toolstrip actions
        /// <summary>
        /// Serves both the desktop and the web reports items, telling them apart by the item's
        /// Name; only users with ReadWrite permission on the main menu get past the check, and the
        /// finally block restores the cursor even on that early return.
        /// </summary>
        private void tsbReports_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (EDLibrary.GetPermission(Editors.MainMenu) != Permissions.ReadWrite)
                {
                    return;
                }

                // A null sender casts to null, so a call made from code with no sender falls back
                // to the desktop reports viewer.
                ToolStripItem mnuSender = (ToolStripItem)sender;
                if (mnuSender == null)
                {
                    mnuSender = new ToolStripMenuItem { Name = "tsbReports" };
                }
                switch (mnuSender.Name)
                {
                    case "tsbReports":
                        ReportsViewer reports = new ReportsViewer();
                        reports.Size = new Size(1032, 775);
                        reports.Show();
                        break;
                    case "tsbWebReports":
                        // An empty reports URL shows a warning instead of launching the browser.
                        if (AppLibrary.ReportsURL.Length > 0)
                        {
                            Process p = new Process();
                            ProcessStartInfo pInfo = new ProcessStartInfo("IExplore.exe");
                            pInfo.WindowStyle = ProcessWindowStyle.Maximized;
                            // The current user's name is appended to the configured reports URL as
                            // the "user" query parameter.
                            pInfo.Arguments = "" + AppLibrary.ReportsURL + "?user=" + EDLibrary.CurrentUser.Name;
                            p.StartInfo = pInfo;
                            p.Start();
                        }
                        else
                        {
                            MessageBox.Show(Resources.PleaseCheckReportsURLSettings, "Weighing System", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a browser that cannot be started, is shown to the user as
                // the full exception text.
                MessageBox.Show(ex.ToString());
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void tsbSaveAllOrders_Click(object sender, EventArgs e)
        {
            EDLibrary.EditedOrdersCollections.SaveAll();
        }

        private void tsbShowCards_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Cards);
        }

        private void tsbShowClients_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Clients);
        }

        private void tsbShowProducts_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Products);
        }

        private void tsbShowVehicles_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Vehicles);
        }

        private void tsbOrders_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.OrdersView);
        }

        private void tsbExit_Click(object sender, EventArgs e)
        {
            // An ID other than 0 means a cash drawer is open: the user confirms its end, then the
            // drawer is reloaded and the balance label refreshed; any exception in this block is
            // swallowed so log-out and exit still go ahead.
            if (BOLibrary.CashDrawer.ID != 0)
            {
                try
                {
                    CashDrawerConfirmation f = new CashDrawerConfirmation(BOLibrary.CashDrawer, CashDrawerConfirmation.DrawerMessage.End);
                    f.TopLevel = true;
                    f.TopMost = true;
                    f.ShowDialog();
                    BOLibrary.CashDrawer.Reload();
                    // Rounded to two places and always shown with two decimals, so a balance of
                    // 12.3456 shows as "12.35" and 12.5 shows as "12.50".
                    lblCashMachine.Text = Math.Round(BOLibrary.CashDrawer.Balance, 2).ToString("0.00");
                }
                catch (Exception)
                {
                }
            }
            activity = new Activities();
            activity.UserID = EDLibrary.CurrentUser.ID;
            // The log-out record takes the next reference number for the Activities table within
            // the current company.
            activity.RefNo = DBAccess.GetNextRefNo("Activities", BOLibrary.CurrentCompany);
            activity.Type = (int)UserActivities.LogOut;
            activity.Presence = 0; //0-None;1-Present;2-Leaving
            activity.Write();
            // When sync is enabled it runs on the UI thread and finishes before Application.Exit
            // is called.
            if (EDLibrary.TelretiaSyncEnabled)
            {
                iW8.Sync();
            }
            Application.Exit();
        }

        private void tsbHelpContents_Click(object sender, EventArgs e)
        {
            Browser b = new Browser(Resources.ICOHelp, "Help", string.Empty);
            b.Show(dockManager);
        }

        private void reciptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Browser b = new Browser(Resources.ICOHelp, "Ticket", "Recipt");
            b.Show(dockManager);
        }

        private void saveOrderNoPrintToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set only for this one call; finally clears it even if saving throws.
                m_NoPrint = true;
                saveOrderToolStripMenuItem_Click(null, null);
            }
            finally
            {
                m_NoPrint = false;
            }
        }

        private void tsbShowProjects_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.Projects);
        }

        private void storagesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Forwards to the main storages menu handler, so both menu entries behave the same.
            storagesToolStripMenuItem_Click(null, null);
        }

        private void printShippingNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_CurrentOrder == null)
            {
                return;
            }

            bool isStimul = false;
            // The template is read per computer, keyed by
            // ManagerLibrary.ComputerNameInRealEnvironment; a value ending in "mrt" selects the
            // StimulSoft print path.
            AppSetting template = DBAccess.GetAppSetting("ShippingNotesTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            if (template.Value.EndsWith("mrt"))
            {
                isStimul = true;
            }

            // Only Finished orders are printed; for any other status the click does nothing.
            switch (m_CurrentOrder.Status)
            {
                case OrderStatuses.Finished:
                    if (isStimul)
                    {
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "shippingNote");
                    }
                    else
                    {
                        PrintShippingNotes(m_CurrentOrder);
                    }
                    break;
            }
        }

        private void printInvoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_CurrentOrder == null)
            {
                return;
            }
            bool isStimul = false;
            // Same choice as for shipping notes, but based on the "InvoiceTemplate" setting.
            AppSetting template = DBAccess.GetAppSetting("InvoiceTemplate", string.Empty, null, null, null, ManagerLibrary.ComputerNameInRealEnvironment);
            if (template.Value.EndsWith("mrt"))
            {
                isStimul = true;
            }

            switch (m_CurrentOrder.Status)
            {
                case OrderStatuses.Finished:
                    if (isStimul)
                    {
                        PrintOrderInStimulSoftFormat(m_CurrentOrder, true, false, "invoice");
                    }
                    else
                    {
                        PrintInvoice(m_CurrentOrder);
                    }
                    break;
            }
        }

        private void replicationToolsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process p = new Process();
            p.StartInfo.FileName = AppDomain.CurrentDomain.BaseDirectory + "telretia.common.replication.exe";
            p.Start();
        }

        private void tsmProductLimits_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProductLimits);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Selectors whose parent object is a Company are pointed at the current company, those
        /// tied to a Department at the current department, and both are re-queried; other selectors
        /// keep their parent. After that, the camera icon and application security are reapplied.
        /// </summary>
        private void SetCompanyOnContents()
        {
            foreach (IDockContent c in dockManager.Contents)
            {
                Content objContent = (Content)c;
                foreach (Control ctrl in objContent.Controls)
                {
                    if (ctrl is SelectorControl)
                    {
                        if (((SelectorControl)ctrl).ParentObject is Company)
                        {
                            ((SelectorControl)ctrl).ParentObject = AppLibrary.CurrentCompany;
                            ((SelectorControl)ctrl).RefreshFindObjects();
                        }
                        else if (((SelectorControl)ctrl).ParentObject is Department)
                        {
                            ((SelectorControl)ctrl).ParentObject = AppLibrary.CurrentDepartment;
                            ((SelectorControl)ctrl).RefreshFindObjects();
                        }
                    }
                }
            }
            UpdateCameraInStatusBar();
            AppLibrary.SetApplicationSecurity();
        }

        private void DisplayInfoOnStatusBar()
        {
            // Joins the resource label, the user name and the upper-cased computer name, with a
            // backslash between the last two.
            tslCurrentUser.Text = Resources.CurrentUser + ": " + EDLibrary.CurrentUser.Name + " \\ " + ManagerLibrary.ComputerNameInRealEnvironment.ToUpper();
        }

        /// <summary>
        /// Turns a name saved in the dock layout back into a window; any name not listed returns
        /// null. Device forms, the log viewer and the settings form are returned as the existing
        /// fields rather than new instances, and "Settings" gives null if m_SettingsForm was never
        /// created.
        /// </summary>
        private Content GetContentFromPersistString(string persistString)
        {
            if (persistString == "Companies") return Selector.ObjectSelector(Editors.Companies, null, true);
            else if (persistString == "Departments") return Selector.ObjectSelector(Editors.Departments, AppLibrary.CurrentCompany, true);
            else if (persistString == "PriceLists") return Selector.ObjectSelector(Editors.PriceLists, AppLibrary.CurrentCompany, true);
            else if (persistString == "Units") return Selector.ObjectSelector(Editors.Units, null, true);
            else if (persistString == "VehicleGroups") return Selector.ObjectSelector(Editors.VehicleGroups, AppLibrary.CurrentCompany, true);
            else if (persistString == "VehicleTypes") return Selector.ObjectSelector(Editors.VehicleTypes, AppLibrary.CurrentCompany, true);
            else if (persistString == "Vehicles") return Selector.ObjectSelector(Editors.Vehicles, AppLibrary.CurrentCompany, false);
            else if (persistString == "CardsView") return Selector.ObjectSelector(Editors.Cards, AppLibrary.CurrentCompany, false);
            else if (persistString == "Products") return Selector.ObjectSelector(Editors.Products, AppLibrary.CurrentCompany, false);
            else if (persistString == "ProductGroups") return Selector.ObjectSelector(Editors.ProductGroups, AppLibrary.CurrentCompany, true);
            else if (persistString == "ProductTypes") return Selector.ObjectSelector(Editors.ProductTypes, AppLibrary.CurrentCompany, true);
            else if (persistString == "ClientGroups") return Selector.ObjectSelector(Editors.ClientGroups, AppLibrary.CurrentCompany, true);
            else if (persistString == "Clients") return Selector.ObjectSelector(Editors.Clients, AppLibrary.CurrentCompany, false);
            else if (persistString == "CreditLimits") return Selector.ObjectSelector(Editors.CreditLimits, AppLibrary.CurrentCompany, true);
            else if (persistString == "ProductLimits") return Selector.ObjectSelector(Editors.ProductLimits, AppLibrary.CurrentCompany, true);
            else if (persistString == "PostRegions") return Selector.ObjectSelector(Editors.PostalRegions, null, true);
            else if (persistString == "TransportZones") return Selector.ObjectSelector(Editors.TransportZones, AppLibrary.CurrentCompany, true);
            else if (persistString == "OrdersView") return Selector.ObjectSelector(Editors.OrdersView, AppLibrary.CurrentDepartment, true);
            else if (persistString == "Profiles") return Selector.ObjectSelector(Editors.UserProfiles, null, true);
            else if (persistString == "Modules") return Selector.ObjectSelector(Editors.Modules, null, true);
            else if (persistString == "Users") return Selector.ObjectSelector(Editors.Users, null, true);
            else if (persistString == "Scales") return m_ScalesForm;
            else if (persistString == "MoistureReaders") return m_MoistureReaderForm;
            else if (persistString == "RFIDReaders") return m_RFIDReaders;
            else if (persistString == "Settings") return m_SettingsForm;
            else if (persistString == "EventLogViewer") return m_LogViewer;
            else if (persistString == "StoragesView") return Selector.ObjectSelector(Editors.Storages, null, true);
            else if (persistString == "ExternalOrders") return Selector.ObjectSelector(Editors.ExternalOrders, null, true);

            else return null;
        }

        /// <summary>
        /// Reads CustomFields rows for this reference number in the current department and returns
        /// the Name of the first row, or an empty string when there are none; for refNo 5 in
        /// department 3 the criteria are "RefNo = 5 AND DepartmentID = 3".
        /// </summary>
        public string CustomFieldsReturns(int refNo)
        {
            GenericCollection customFields = new GenericCollection("CustomFields");
            customFields.Criteria = "RefNo = " + refNo + " AND DepartmentID = " + BOLibrary.CurrentDepartment.ID + "";
            customFields.ReadCollection();
            if (customFields.Count == 0)
            {
                return string.Empty;
            }
            else
            {
                return customFields.TableValue.Rows[0]["Name"].ToString();
            }
        }

        private void UpdateCameraComboBoxInMedia()
        {
            // Rebuilt from scratch with exactly one entry per Camera device, in device order: the
            // device name when it is connected, "Disconnected" otherwise.
            BOLibrary.Cameras = new List<string>();
            foreach (Device dev in CTLLibrary.Devices)
            {
                if (dev is Camera)
                {
                    if ((dev as Camera).Connected)
                    {
                        BOLibrary.Cameras.Add(dev.Name);
                    }
                    if (!(dev as Camera).Connected)
                    {
                        BOLibrary.Cameras.Add("Disconnected");
                    }

                }
            }

        }

        internal void AutoSizeToolbar(bool autosize)
        {
            // Only ToolStripButton items change; separators, drop-downs and other item types keep
            // their AutoSize.
            foreach (object o in tsMain.Items)
            {
                if (o is ToolStripButton)
                    (o as ToolStripButton).AutoSize = autosize;
            }
        }
        #endregion

        #region Camera Controller MultiThread Implementation
        internal void ShowCameraController(string[] cameraInfo)
        {
            // Called from a non-UI thread, it posts itself back to the UI thread with BeginInvoke
            // and returns without waiting; any exception raised while posting is ignored.
            if (InvokeRequired)
            {
                try
                {
                    ShowCameraControllerCallback c = ShowCameraController;
                    BeginInvoke(c, new object[] { cameraInfo });
                }
                catch { }
            }
            else
            {
                tslCamera.Text = tslCamera.ToolTipText = Resources.Camera;
                // cameraInfo[2] must be boolean text and is parsed on every call, because | does
                // not short-circuit. Tag is set on the first call or when the value is true, so a
                // true Tag is never reset to false: "False" then "True" then "False" leaves
                // "true".
                if ((tslCamera.Tag == null) | Convert.ToBoolean(cameraInfo[2].ToLower())) tslCamera.Tag = cameraInfo[2].ToLower();
                UpdateCameraInStatusBar();
                tslCamera.Visible = true;
            }
        }

        internal void UpdateCameraInStatusBar()
        {
            try
            {
                // Tag holds "true" or "false", and Convert.ToBoolean of a null Tag gives false, so
                // the icon changes only after a camera has reported true; it shows running or
                // paused according to DeviceManagerUseCamera.
                if (Convert.ToBoolean(tslCamera.Tag))
                {
                    if (EDLibrary.DeviceManagerUseCamera)
                        tslCamera.Image = Resources.videocamera;
                    else
                        tslCamera.Image = Resources.videocamera_pause;
                }
            }
            catch { }
        }

        internal void DisconnectCameraController()
        {
            tslCamera.Visible = false;
        }

        internal void CameraControllerAquirePicture()
        {
            try
            {
                if (tslCamera.Visible && Convert.ToBoolean(tslCamera.Tag) && EDLibrary.DeviceManagerUseCamera)
                {
                    // The text is built from ToolTipText, which ShowCameraController set to the
                    // plain camera label; CameraControllerEndAquirePicture restores the text from
                    // it.
                    tslCamera.Text = tslCamera.ToolTipText + " " + Resources.AquirePicture.ToLower() + "...";
                    tslCamera.Image = Resources.videocamera_run;
                }
            }
            catch { }
        }

        internal void CameraControllerEndAquirePicture()
        {
            if (tslCamera.Visible && (Convert.ToBoolean(tslCamera.Tag) && EDLibrary.DeviceManagerUseCamera))
            {
                tslCamera.Image = Resources.videocamera_run;
                // Blocks the calling thread for 20 ms between the two icon changes.
                System.Threading.Thread.Sleep(20);
                tslCamera.Text = tslCamera.ToolTipText;
                tslCamera.Image = Resources.videocamera;
            }
        }

        /// <summary>
        /// True only when a docked content named "OrderMediaViewer" exists and is activated.
        /// </summary>
        internal bool ExistMediaViewerActive
        {
            get
            {
                foreach (IDockContent c in EDLibrary.MainDockManager.Contents)
                {
                    Content objContent = (Content)c;
                    if (objContent.Name == "OrderMediaViewer" && objContent.IsActivated) return true;
                }
                return false;
            }
        }
        #endregion

        #region Others
        internal bool LabelPrinterActivated(Order order)
        {
            // && binds tighter than ||, so this returns false when the label printer is off, or
            // when the order is neither InCourse nor Weighed; a Finished order, for example,
            // always gets false.
            if (!EDLibrary.LabelPrinterActivated || EDLibrary.LabelPrinterActivated && order.Status != OrderStatuses.InCourse && order.Status != OrderStatuses.Weighed) return false;
            else
                if (order.Vehicle.IsNew || order.Lines.Count == 0 || order.Lines[0].Product.IsNew) return false;
                else
                    return true;

        }
        #endregion

        #region Companies + Departments
        /// <summary>
        /// Selects the combo items whose IDs match the current company and department, falling back
        /// to the first item and making it current. The selection events this raises return early,
        /// because m_LoadSuccesfully is still false.
        /// </summary>
        private void LoadCombos()
        {
            LoadCompanies();
            foreach (Company C in cmbCompany.Items) if (C.ID == AppLibrary.CurrentCompany.ID) cmbCompany.SelectedItem = C;
            if (cmbCompany.SelectedItem == null)
            {
                cmbCompany.SelectedIndex = 0;
                AppLibrary.CurrentCompany = (Company)cmbCompany.SelectedItem;
            }
            LoadDepartments();
            foreach (Department D in cmbDepartment.Items) if (D.ID == AppLibrary.CurrentDepartment.ID) cmbDepartment.SelectedItem = D;
            if (cmbDepartment.SelectedItem == null)
            {
                cmbDepartment.SelectedIndex = 0;
                AppLibrary.CurrentDepartment = (Department)cmbDepartment.SelectedItem;
            }

        }

        private void LoadCompanies()
        {
            m_ColCompanies = new GenericCollection("Companies");
            m_ColCompanies.Criteria = "RecordDeleted = 0";
            // Only companies that own at least one department the current user has a
            // ProfilePermissions row for are listed.
            m_ColCompanies.Criteria += " AND ID IN (SELECT CompanyID FROM Departments WHERE Departments.ID IN (SELECT DepartmentID FROM ProfilePermissions WHERE UserID = " + EDLibrary.CurrentUser.ID + "))";

            m_ColCompanies.OrderBy = "Name";
            m_ColCompanies.ReadCollection();
            cmbCompany.Items.Clear();
            foreach (Company c in m_ColCompanies)
            {
                cmbCompany.Items.Add(c);
            }
            // The company label and combo are hidden unless the user has more than one company to
            // choose from.
            tslCompany.Visible = cmbCompany.Visible = m_ColCompanies.Count > 1;
        }

        private void LoadDepartments()
        {
            m_ColDepartments = new GenericCollection("Departments");
            m_ColDepartments.Criteria = "RecordDeleted = 0 AND CompanyID = " + BOLibrary.CurrentCompany.ID;
            // Only departments of the current company that appear in the user's ProfilePermissions
            // are offered.
            m_ColDepartments.Criteria += " AND ID IN (SELECT DepartmentID FROM ProfilePermissions WHERE UserID = " + EDLibrary.CurrentUser.ID + ")";

            m_ColDepartments.OrderBy = "Name DESC";
            m_ColDepartments.ReadCollection();
            cmbDepartment.Items.Clear();
            foreach (Department dep in m_ColDepartments)
            {
                cmbDepartment.Items.Add(dep);
            }
            // Sorted makes the combo order the items by their text, whatever order the query
            // returned.
            cmbDepartment.Sorted = true;
        }

        private void cmbCompany_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!m_LoadSuccesfully) return;
            if (cmbCompany.SelectedItem != null) AppLibrary.CurrentCompany = (Company)cmbCompany.SelectedItem;
            // Every edited order is closed before the departments are reloaded, so no open order
            // stays attached to the previous company.
            EDLibrary.EditedOrdersCollections.CloseAll();
            LoadDepartments();
            m_CompanyIsChanged = true;
            // With no allowed departments, an empty Department becomes current and the selectors
            // are repointed here directly.
            if (cmbDepartment.Items.Count > 0) cmbDepartment.SelectedIndex = 0;
            else
            {
                AppLibrary.CurrentDepartment = new Department();
                SetCompanyOnContents();
            }
            m_CompanyIsChanged = false;

        }

        private void cmbDepartment_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!m_LoadSuccesfully) return;
            if (cmbDepartment.SelectedItem != null) AppLibrary.CurrentDepartment = (Department)cmbDepartment.SelectedItem;
            // Edited orders are closed before the selectors are repointed and the culture and
            // application settings are reloaded for the new department.
            EDLibrary.EditedOrdersCollections.CloseAll();
            SetCompanyOnContents();
            SetLibrary.InitializeCultureInfo();
            AppLibrary.SetApplicationSettings();
            // Focus goes back to the company combo when this change came from a company switch,
            // otherwise it stays on the department combo.
            if (m_CompanyIsChanged) cmbCompany.Focus();
            else cmbDepartment.Focus();
        }

        private void EnterCombo(object sender, EventArgs e)
        {
            ((ToolStripComboBox)sender).BackColor = Color.Yellow;
        }

        private void LeaveCombo(object sender, EventArgs e)
        {
            ((ToolStripComboBox)sender).BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Applies the current department the same way the department handler does, but without
        /// closing edited orders, and also resets the settings form if it exists; MainForm_Load
        /// calls it after LoadCombos.
        /// </summary>
        private void SetCurrentDepartment()
        {
            SetCompanyOnContents();
            SetLibrary.InitializeCultureInfo();
            AppLibrary.SetApplicationSettings();
            if (m_SettingsForm != null) m_SettingsForm.Reset();
            if (m_CompanyIsChanged) cmbCompany.Focus();
            else cmbDepartment.Focus();
        }
        #endregion

        #region Events
        public event MessageEventHandler ShowMessage;
        #endregion
    }
}
