/*
 * Builds the main window and starts it up. The constructor sets up the message timer, the iW8
 * background worker and a 10-second cash-drawer tick, adds the extra Tools menu items, and creates
 * the device and log forms once so the same instances can be handed back when docked windows are
 * restored. MainForm_Load attaches the edited-orders events, fills and selects the company and
 * department combos, applies the current department, then loads terminals, language and security.
 * It sets m_LoadSuccesfully only after all of that, so the combo change handlers ignore the
 * selections made during loading. It then starts the background update thread and closes the
 * splash screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TelreTia.Common.AppManagement;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.DBEngine;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;
using TelreTia.Common.iW8Sync;

namespace Weighing_System
{
    /// <summary>
    /// Constructor, fields and start-up of the main window.
    /// </summary>
    public partial class MainForm : Content, IUICustomize
    {
        #region Fields

        /// <summary>
        /// The order that the save, print and shipping-note or invoice actions work on; those print
        /// handlers return at once while it is null.
        /// </summary>
        private Order m_CurrentOrder;
        /// <summary>
        /// True only while saveOrderNoPrintToolStripMenuItem_Click is running; its finally block
        /// always sets it back to false.
        /// </summary>
        private bool m_NoPrint;
        /// <summary>
        /// Gate for the company and department combo handlers: they return at once until
        /// MainForm_Load has finished, and again whenever Load runs.
        /// </summary>
        private bool m_LoadSuccesfully;
        /// <summary>
        /// True only inside cmbCompany_SelectedValueChanged, around the selection of the first
        /// department, so that the department logic knows to give focus back to the company combo.
        /// </summary>
        private bool m_CompanyIsChanged;
        private bool m_ShiftPressed;

        /// <summary>
        /// Raises Elapsed on the UI thread because its SynchronizingObject is this form.
        /// </summary>
        private System.Timers.Timer m_MessageTimer;
        private double m_MessageShowTime;

        /// <summary>
        /// Not created in the constructor, so it can be null; SetCurrentDepartment checks for that,
        /// and a restored "Settings" layout entry gets whatever this holds.
        /// </summary>
        private SettingsEx m_SettingsForm;
        /// <summary>
        /// Created once in the constructor; GetContentFromPersistString returns these same
        /// instances when the dock layout is restored.
        /// </summary>
        private ScalesForm m_ScalesForm;
        private MoistureReadersForm m_MoistureReaderForm;
        private RFIDReadersForm m_RFIDReaders;
        private EventLogViewer m_LogViewer;
        /// <summary>
        /// Created on the first "Daily totals" click and reused on every later click.
        /// </summary>
        private QuickViewTotals m_QuickViewTotals;

        private GenericCollection m_ColCompanies;
        private GenericCollection m_ColDepartments;
        /// <summary>
        /// Filled and written by tsbExit_Click as the log-out activity record.
        /// </summary>
        private Activities activity;
        private List<string> m_RequiredList = new List<string>();

        // Cash-drawer refresh state read by CheckTimeAndRefresh.
        private int counter;
        private int dateTimeFormatStatus;

        #endregion

        public MainForm()
        {
            InitializeComponent();

            m_MessageTimer = new System.Timers.Timer();
            m_MessageTimer.SynchronizingObject = this;
            m_MessageTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_MessageTimer_Elapsed);

            // Runs iW8.Sync on the worker's thread whenever the background worker is started.
            iW8BackGroundWorker.DoWork += new DoWorkEventHandler(iW8BackGroundWorker_DoWork);

            // The cash drawer balance in the status bar is refreshed every 10 s.
            Timer cashDrawerTimer = new Timer(components) { Interval = 10000 };
            // The tick passes null as the argument to CheckTimeAndRefresh.
            cashDrawerTimer.Tick += delegate { CheckTimeAndRefresh(null); };
            cashDrawerTimer.Start();

            m_ScalesForm = new ScalesForm();
            m_MoistureReaderForm = new MoistureReadersForm();
            m_RFIDReaders = new RFIDReadersForm();
            m_LogViewer = new EventLogViewer();

            saveAndPrintOrderToolStripMenuItem.Click += delegate
            {
                // The order is captured before saving and put back afterwards, so the print step
                // targets the order that was just saved even if saving changes m_CurrentOrder.
                Order order = m_CurrentOrder;
                tsbSaveOrder_Click(null, null);
                m_CurrentOrder = order;
                tsbPrintOrder_Click(null, null);
            };
            toolsToolStripMenuItem.DropDownItems.Add("Batch print tickets", null, delegate { new TelreTia.Common.Editors.Forms.batchPrintTicketsForm().Show(this); });
            // The ?? keeps one QuickViewTotals instance: it is built on first use and shown again
            // on later clicks.
            toolsToolStripMenuItem.DropDownItems.Add("Daily totals", null, delegate { (m_QuickViewTotals ?? (m_QuickViewTotals = new QuickViewTotals())).Show(this); });
            toolsToolStripMenuItem.DropDownItems.Add("E-mail today's tickets", null, delegate
            {
                // The using block disposes the e-mail object right after SendEmail returns, and
                // also if SendEmail throws.
                using (OrderTicketEmail email = new OrderTicketEmail { LastDateEmail = DateTime.Today })
                    email.SendEmail();
            });
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Cleared first so the combo selections made by LoadCombos do not trigger the full
            // company or department change logic.
            m_LoadSuccesfully = false;
            EDLibrary.MainDockManager = dockManager;

            // Load runs again after a user switch, so the handlers are detached before they are attached.
            var orders = EDLibrary.EditedOrdersCollections;
            orders.ActiveOrderChanged -= EditedOrdersCollections_ActiveOrderChanged;
            orders.ActiveOrderFinished -= EditedOrdersCollections_ActiveOrderFinished;
            orders.ShowMessage -= EditedOrdersCollections_ShowMessage;
            orders.ActiveOrderPictureRequest -= EditedOrdersCollections_ActiveOrderPictureRequest;
            orders.ActiveOrderPictureRequestSave -= EditedOrdersCollections_ActiveOrderPictureRequestSave;
            orders.ActiveOrderChanged += EditedOrdersCollections_ActiveOrderChanged;
            orders.ActiveOrderFinished += EditedOrdersCollections_ActiveOrderFinished;
            orders.ShowMessage += EditedOrdersCollections_ShowMessage;
            orders.ActiveOrderPictureRequest += EditedOrdersCollections_ActiveOrderPictureRequest;
            orders.ActiveOrderPictureRequestSave += EditedOrdersCollections_ActiveOrderPictureRequestSave;

            LoadCombos();
            SetCurrentDepartment();
            ManagerLibrary.LoadTerminals();
            UpdateLanguage();
            UpdateSecurity();

            m_LoadSuccesfully = true;
            // IsBackground lets the process end on exit even if DoUpdatesThread is still running.
            new System.Threading.Thread(DoUpdatesThread) { IsBackground = true }.Start();
            if (EDLibrary.SplashScreen != null)
                EDLibrary.SplashScreen.Close();
        }

        /// <summary>
        /// Refreshes the docked selectors, so that the orders list shows changed statuses and numbers.
        /// </summary>
        private void RefreshOrderList(int orderID)
        {
            // Each docked content is cast to Content, and only SelectorControls placed directly in
            // it are refreshed; nested controls are not searched.
            foreach (IDockContent c in dockManager.Contents)
                foreach (Control ctrl in ((Content)c).Controls)
                    if (ctrl is SelectorControl)
                        ((SelectorControl)ctrl).RefreshFindObjects();
        }

        private void tsbAddOrder_ButtonClick(object sender, EventArgs e)
        {
            AddNewWeighing();
        }

        /// <summary>
        /// Security › Permissions: the profiles' permissions on the editors and the departments granted to the users.
        /// </summary>
        private void permissionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AppLibrary.ShowSelector(Editors.ProfilePermissions);
        }

        private void iW8BackGroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            iW8.Sync();
        }

        private void RegisterNewLicenseThread()
        {
            ManagerLibrary.LicenseManagerEx.RegisterNewLicense();
        }
    }
}
