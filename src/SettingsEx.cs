using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static TelreTia.Common.AppManagement.ManagerLibrary;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The settings window: general setup, licence, devices and the other setting pages.
    /// </summary>
    public partial class SettingsEx : Content
    {
        private MainForm m_MainForm;
        private ToolStrip tsPages = new ToolStrip();
        private Label lblLicense = new Label { AutoSize = true };
        private Dictionary<string, AppSetting> m_Settings = new Dictionary<string, AppSetting>();

        public SettingsEx(MainForm mainForm)
        {
            m_MainForm = mainForm;
            Text = TabText = "Settings";
            System.Drawing.Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            BoundsEx = new System.Drawing.Rectangle(screen.X + (screen.Width - 760) / 2, screen.Y + (screen.Height - 560) / 2, 760, 560);

            FlowLayoutPanel license = Page("tsbLicense", "License");
            license.Controls.Add(lblLicense);
            license.SetFlowBreak(lblLicense, true);
            license.Controls.Add(Command("Register", (s, e) => { if (LicenseManager.Register()) LoadRegistrationInfo(); }));
            license.Controls.Add(Command("Renew subscription", RenewSubscription));
            license.Controls.Add(Command("Support agreement", (s, e) => new SupportAgreementForm().ShowDialog(this)));
            Page("tsbDevices", "Devices").Controls.Add(new DevicesPage());
            Page("tsbGeneral", "General");
            tsPages.Items.Add(new ToolStripSeparator());
            tsPages.Items.Add(new ToolStripButton("Save", null, (s, e) => Save()) { Name = "tsbSave" });
            Controls.Add(tsPages);

            Reset();
            LoadRegistrationInfo();
            ChangeSelectedTSDefault("tsbGeneral");
        }

        /// <summary>
        /// The department settings that the program reads (AppLibrary.SetApplicationSettings, the
        /// printers' copies and BOLibrary's ...Required switches) with their defaults; a bool
        /// default gives a check box.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> DepartmentSettings()
        {
            object[] values =
            {
                "TicketCopies", 1, "UnfinishedTicketCopies", 1, "SecondPrinterTicketCopies", 1, "DMTicketCopies", 1, "MediaCopies", 1,
                "CustomDateFormat", string.Empty, "DefaultCurrencyDecimals", 2, "DefaultUnitDecimals", 0, "WeighingsWarnLevel", 100,
                "MediaPath", System.IO.Path.Combine(Application.StartupPath, "Media"), "SellerMinimumAgeRequired", 0
            };
            for (int i = 0; i < values.Length; i += 2)
                yield return new KeyValuePair<string, object>((string)values[i], values[i + 1]);
            foreach (string name in new[] { "AllowMultiplePayments", "AutoDeletePdfTicketFiles", "BuyAsDefaultTicketDirection", "EnablePOSWindow", "PrintFDLEReport",
                "PublicWeighing", "SendMediaByEmail", "SendReceiptByEmail", "SingleWeighingInterface", "TelretiaSyncEnabled", "UseInventory",
                "DeviceManagerUseCamera", "DMPrintActivated", "InvoicePrinterActivated", "LabelPrinterActivated", "ShippingNotesPrinterActivated" })
                yield return new KeyValuePair<string, object>(name, false);
            foreach (PropertyInfo property in typeof(BOLibrary).GetProperties(BindingFlags.Public | BindingFlags.Static))
                if (property.PropertyType == typeof(bool) && property.Name.EndsWith("Required"))
                    yield return new KeyValuePair<string, object>(property.Name, false);
        }

        /// <summary>
        /// The page and group of a setting, as its name gives them: devices (...Activated, DeviceManager...),
        /// copies, what a ticket requires (by the word the names start with), the other options and values.
        /// </summary>
        private static string[] Group(string name, object defaultValue)
        {
            if (name.EndsWith("Activated") || name.StartsWith("DeviceManager"))
                return new[] { "tsbDevices", "Devices" };
            if (name.EndsWith("Copies"))
                return new[] { "tsbGeneral", "Copies" };
            if (name.EndsWith("Required") && defaultValue is bool)
            {
                string word = Regex.Match(name, "^[A-Z][a-z]+").Value;
                bool shared = typeof(BOLibrary).GetProperties().Count(p => p.Name.StartsWith(word) && p.Name.EndsWith("Required")) > 1;
                return new[] { "tsbGeneral", "Required: " + (shared ? word : "other") };
            }
            return new[] { "tsbGeneral", defaultValue is bool ? "Options" : "General" };
        }

        private FlowLayoutPanel Page(string name, string text)
        {
            FlowLayoutPanel page = new FlowLayoutPanel { Name = name, Dock = DockStyle.Fill, AutoScroll = true, Visible = false };
            Controls.Add(page);
            tsPages.Items.Add(new ToolStripButton(text, null, (s, e) => ChangeSelectedTSDefault(name)) { Name = name });
            return page;
        }

        private static Button Command(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Selects the settings page of the given tool-strip button, e.g. "tsbLicense", "tsbDevices".
        /// </summary>
        public void ChangeSelectedTSDefault(string toolStripItemName)
        {
            foreach (ToolStripButton button in tsPages.Items.OfType<ToolStripButton>().Where(b => b.Name != "tsbSave"))
            {
                button.Checked = button.Name == toolStripItemName;
                Controls[button.Name].Visible = button.Checked;
            }
        }

        public void LoadRegistrationInfo()
        {
            string state = LicenseManagerEx.IsTwoWeekTrial ? "Two-week trial" : LicenseManagerEx.IsDealerKey ? "Dealer trial"
                : LicenseManagerEx.IsYearly ? "Yearly subscription" : LicenseManagerEx.Purchased > 0 ? "Purchased tickets: " + LicenseManagerEx.Purchased : "Not registered";
            lblLicense.Text = "License: " + state + Environment.NewLine
                + "Days left: " + LicenseManagerEx.AvailableYearlyWeighings + Environment.NewLine
                + "Tickets left: " + LicenseManagerEx.AvailableWeighings;
        }

        /// <summary>
        /// Reloads the settings after a change of company or department.
        /// </summary>
        public void Reset()
        {
            m_Settings.Clear();
            foreach (GroupBox group in Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<GroupBox>()).ToList())
                group.Dispose();
            foreach (KeyValuePair<string, object> setting in DepartmentSettings())
            {
                AppSetting appSetting = DBAccess.GetAppSetting(setting.Key, setting.Value, null, BOLibrary.CurrentDepartment, null);
                m_Settings[setting.Key] = appSetting;
                string[] group = Group(setting.Key, setting.Value);
                Control page = Controls[group[0]];
                GroupBox box = (GroupBox)page.Controls[group[1]];
                if (box == null)
                {
                    box = new GroupBox { Name = group[1], Text = group[1], AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    box.Controls.Add(new FlowLayoutPanel { Location = new System.Drawing.Point(6, 18), AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false });
                    page.Controls.Add(box);
                }
                Control input = setting.Value is bool
                    ? (Control)new CheckBox { Text = setting.Key, AutoSize = true, Checked = appSetting.Value == "1" || string.Equals(appSetting.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase) }
                    : new TextBox { Text = appSetting.Value, Width = 100 };
                input.Name = setting.Key;
                if (input is TextBox)
                    box.Controls[0].Controls.Add(new Label { Text = setting.Key, AutoSize = true });
                box.Controls[0].Controls.Add(input);
            }
        }

        /// <summary>
        /// Writes the changed settings of the current department and applies them to the program.
        /// </summary>
        private void Save()
        {
            foreach (KeyValuePair<string, AppSetting> setting in m_Settings)
            {
                Control input = Controls.Find(setting.Key, true)[0];
                string value = input is CheckBox ? ((CheckBox)input).Checked.ToString() : input.Text;
                if (setting.Value.Value != value)
                {
                    setting.Value.Value = value;
                    setting.Value.Write();
                }
            }
            AppLibrary.SetApplicationSettings();
            AppLibrary.SetApplicationSecurity();
        }

        private void RenewSubscription(object sender, EventArgs e)
        {
            // RenewSubscription closes itself in its constructor when the prices can't be had.
            RenewSubscription renew = new RenewSubscription();
            if (!renew.IsDisposed)
                renew.ShowDialog(this);
            LoadRegistrationInfo();
        }
    }
}
