/*
 * Builds the settings window: one tool-strip button per page, a license page with registration and
 * renewal commands, and pages of grouped inputs built from a list of setting names and defaults.
 * Reset reads each setting at its level (company, this computer, all departments or the current
 * department) and places a check box or text box under the page and group that its name selects.
 * Save first checks that integer settings hold integers, then writes only the settings whose text
 * changed and reapplies the application settings and security. Every page must exist before Reset
 * runs, because Reset looks pages up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static TelreTia.Common.AppManagement.ManagerLibrary;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Settings;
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
        /// <summary>
        /// Maps each setting name to the AppSetting that Reset read for it; Save compares each
        /// control's text against that Value.
        /// </summary>
        private Dictionary<string, AppSetting> m_Settings = new Dictionary<string, AppSetting>();

        public SettingsEx(MainForm mainForm)
        {
            m_MainForm = mainForm;
            Text = TabText = "Settings";
            System.Drawing.Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            // Centres a 760 x 560 window on the working area; for example, a 1920 x 1040 area
            // gives x 580 and y 240.
            BoundsEx = new System.Drawing.Rectangle(screen.X + (screen.Width - 760) / 2, screen.Y + (screen.Height - 560) / 2, 760, 560);

            // The license page holds no settings. The four pages that follow are where Group sends
            // each setting, so they must all exist before Reset.
            FlowLayoutPanel license = Page("tsbLicense", "License");
            license.Controls.Add(lblLicense);
            license.SetFlowBreak(lblLicense, true);
            // The license text is refreshed only when Register reports success.
            license.Controls.Add(Command("Register", (s, e) => { if (LicenseManager.Register()) LoadRegistrationInfo(); }));
            license.Controls.Add(Command("Renew subscription", RenewSubscription));
            license.Controls.Add(Command("Support agreement", (s, e) => new SupportAgreementForm().ShowDialog(this)));
            Page("tsbDevices", "Devices").Controls.Add(new DevicesPage());
            Page("tsbGeneral", "General");
            Page("tsbPrinting", "Printing");
            Page("tsbMail", "E-mail and SMS");
            // The Save button comes after a separator and has no page; ChangeSelectedTSDefault
            // leaves it out by its name.
            tsPages.Items.Add(new ToolStripSeparator());
            tsPages.Items.Add(new ToolStripButton("Save", null, (s, e) => Save()) { Name = "tsbSave" });
            Controls.Add(tsPages);

            // Reset fills the pages before General is shown first.
            Reset();
            LoadRegistrationInfo();
            ChangeSelectedTSDefault("tsbGeneral");
        }

        /// <summary>
        /// The settings that the program reads (AppLibrary.SetApplicationSettings, SetLibrary, the
        /// printing, mail and SMS paths and BOLibrary's ...Required switches) with their defaults; a
        /// bool default gives a check box. Each is read at the level of Levels.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> AllSettings()
        {
            // Holds pairs of name and default. The default's type decides the input: a bool gives
            // a check box, an int a narrow box that Save checks, a string a wider text box.
            object[] values =
            {
                "TicketCopies", 1, "UnfinishedTicketCopies", 1, "SecondPrinterTicketCopies", 1, "DMTicketCopies", 1, "MediaCopies", 1,
                "CustomDateFormat", string.Empty, "DefaultCurrencyDecimals", 2, "DefaultUnitDecimals", 0, "WeighingsWarnLevel", 100,
                "MediaPath", System.IO.Path.Combine(Application.StartupPath, "Media"), "SellerMinimumAgeRequired", 0,
                "ExchangeServer", string.Empty, "ExchangePort", 587, "ExchangeUser", string.Empty, "ExchangePassword", string.Empty, "UseSSL", false,
                "MailFrom", BOLibrary.CurrentDepartment.Email, "SendMail", false, "SendSMS", false, "SMSGateway", string.Empty,
                "SMSTemplate", "Ticket {Nr} {Veh} {Date} {Time} net {Net}", "TicketTemplate", string.Empty, "MediaTicketTemplate", string.Empty,
                "MediaPrinterName", string.Empty, "WeightTemplate", Application.StartupPath + "\\Reports\\Cash Drawer_Log Report (No Tickets).mrt",
                "WeightTemplateCheck", Application.StartupPath + "\\Recipts\\WeightTicket.mrt", "LabelPrintStatus", 0, "LabelCopies", 1,
                "LabelTemplate", string.Empty, "LabelPrinterName", string.Empty,
                "InvoicePrintStatus", 0, "InvoiceCopies", 1, "InvoiceTemplate", string.Empty, "InvoicePrinterName", string.Empty,
                "ShippingNotesPrintStatus", 0, "ShippingNotesCopies", 1, "ShippingNotesTemplate", string.Empty, "ShippingNotesPrinterName", string.Empty,
                "CheckPrinterName", string.Empty, "CashDrawer", 0, "ReportsURL", string.Empty, "Terminals", string.Empty, "AutoUpdateSoftware", 1,
                "ErrorReportSmtpServer", "127.0.0.1", "ErrorReportSmtpPort", 25, "ErrorReportEmail", "support@localhost"
            };
            // Steps two entries at a time, so the array must keep an even length.
            for (int i = 0; i < values.Length; i += 2)
                yield return new KeyValuePair<string, object>((string)values[i], values[i + 1]);
            // Every AppSettingsItems value is also a setting, with the default that SetLibrary
            // gives for it.
            foreach (AppSettingsItems item in Enum.GetValues(typeof(AppSettingsItems)))
                yield return new KeyValuePair<string, object>(item.ToString(), SetLibrary.DefaultValue(item));
            foreach (string name in new[] { "AllowMultiplePayments", "AutoDeletePdfTicketFiles", "BuyAsDefaultTicketDirection", "EnablePOSWindow", "PrintFDLEReport",
                "PublicWeighing", "SendMediaByEmail", "SendReceiptByEmail", "SingleWeighingInterface", "TelretiaSyncEnabled", "UseInventory",
                "DeviceManagerUseCamera", "DMPrintActivated", "InvoicePrinterActivated", "LabelPrinterActivated", "ShippingNotesPrinterActivated" })
                yield return new KeyValuePair<string, object>(name, false);
            // Every public static bool of BOLibrary whose name ends in Required becomes a check
            // box, so a new one appears here with no further code.
            foreach (PropertyInfo property in typeof(BOLibrary).GetProperties(BindingFlags.Public | BindingFlags.Static))
                if (property.PropertyType == typeof(bool) && property.Name.EndsWith("Required"))
                    yield return new KeyValuePair<string, object>(property.Name, false);
        }

        /// <summary>
        /// The settings that the program reads for the current company, for this computer or for all
        /// departments, after the name of that level; any other is the current department's.
        /// </summary>
        private static readonly string[][] Levels =
        {
            new[] { "Company", "ReportsURL" },
            new[] { "This computer", "InvoicePrintStatus", "InvoiceCopies", "InvoiceTemplate", "InvoicePrinterName", "ShippingNotesPrintStatus",
                "ShippingNotesCopies", "ShippingNotesTemplate", "ShippingNotesPrinterName", "CheckPrinterName", "CashDrawer" },
            new[] { "All departments", "Terminals", "AutoUpdateSoftware", "ErrorReportSmtpServer", "ErrorReportSmtpPort", "ErrorReportEmail" }
        };

        /// <summary>
        /// Returns the first entry of the row that lists the name; for example, "CashDrawer" gives
        /// "This computer". A name listed nowhere gives null, which Read and Group treat as the
        /// department.
        /// </summary>
        private static string Level(string name)
        {
            return Levels.Where(level => level.Contains(name)).Select(level => level[0]).FirstOrDefault();
        }

        /// <summary>The setting of that name at its level, as the program reads it.</summary>
        private static AppSetting Read(string name, object defaultValue)
        {
            // Each level passes a different scope: Company passes the current company, This
            // computer adds the computer name, and All departments leaves company and department
            // null.
            switch (Level(name))
            {
                case "Company":
                    return DBAccess.GetAppSetting(name, defaultValue, BOLibrary.CurrentCompany, null, null);
                case "This computer":
                    return DBAccess.GetAppSetting(name, defaultValue, null, null, null, ComputerNameInRealEnvironment);
                case "All departments":
                    return DBAccess.GetAppSetting(name, defaultValue, null, null, null);
                default:
                    return DBAccess.GetAppSetting(name, defaultValue, null, BOLibrary.CurrentDepartment, null);
            }
        }

        /// <summary>
        /// The page and group of a setting, as its name gives them: devices (...Activated, DeviceManager...),
        /// mail and SMS, printing, the rest general; in a page, the level it is read at when that is not
        /// the department, else copies, what a ticket requires (by the word the names start with), the
        /// other options and values.
        /// </summary>
        private static string[] Group(string name, object defaultValue)
        {
            // Device settings are matched first, so "LabelPrinterActivated" goes to Devices even
            // though it contains Print.
            if (name.EndsWith("Activated") || name.StartsWith("DeviceManager"))
                return new[] { "tsbDevices", "Devices" };
            // A Required switch never goes to the mail page, even with Mail in its name. For
            // example, "ExchangePort" goes to mail and "TicketTemplate" to printing.
            string page = Regex.IsMatch(name, "Exchange|Mail|Email|SMS|SSL|Smtp") && !name.EndsWith("Required") ? "tsbMail"
                : Regex.IsMatch(name, "Print|Template|Copies") ? "tsbPrinting" : "tsbGeneral";
            string level = Level(name);
            // A level outranks the other groups, so "InvoiceCopies" is grouped under This computer
            // while "TicketCopies" falls through to Copies.
            if (level != null)
                return new[] { page, level };
            if (name.EndsWith("Copies"))
                return new[] { page, "Copies" };
            if (name.EndsWith("Required") && defaultValue is bool)
            {
                // Takes the leading capitalised word, for example "Vehicle" from a name that
                // starts with it. A word shared by two or more Required properties gets its own
                // group; a word used once goes to "Required: other".
                string word = Regex.Match(name, "^[A-Z][a-z]+").Value;
                bool shared = typeof(BOLibrary).GetProperties().Count(p => p.Name.StartsWith(word) && p.Name.EndsWith("Required")) > 1;
                return new[] { page, "Required: " + (shared ? word : "other") };
            }
            // The remaining bools go to Options and all other values to General; for example,
            // "WeighingsWarnLevel" lands in General.
            return new[] { page, defaultValue is bool ? "Options" : "General" };
        }

        private FlowLayoutPanel Page(string name, string text)
        {
            // Pages start hidden. Each panel shares its name with its button, which is how
            // ChangeSelectedTSDefault and Reset find the panel in Controls.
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
                // Exactly one page is shown, the one whose button matches; an unknown name hides
                // every page.
                button.Checked = button.Name == toolStripItemName;
                Controls[button.Name].Visible = button.Checked;
            }
        }

        public void LoadRegistrationInfo()
        {
            // The states are checked in this order, so a two-week trial shows as such even when
            // other flags are set. Purchased tickets show only when no trial or yearly licence
            // applies.
            string state = LicenseManagerEx.IsTwoWeekTrial ? "Two-week trial" : LicenseManagerEx.IsDealerKey ? "Dealer trial"
                : LicenseManagerEx.IsYearly ? "Yearly subscription" : LicenseManagerEx.Purchased > 0 ? "Purchased tickets: " + LicenseManagerEx.Purchased : "Not registered";
            lblLicense.Text = "License: " + state + Environment.NewLine
                + "Days left: " + LicenseManagerEx.AvailableYearlyWeighings + Environment.NewLine
                + "Tickets left: " + LicenseManagerEx.AvailableWeighings;
        }

        /// <summary>
        /// Reloads the settings after a change of company or department; a closed window has none.
        /// </summary>
        public void Reset()
        {
            // A closed window is left untouched, so callers can call Reset after a change even
            // when this window has been closed.
            if (IsDisposed)
                return;
            m_Settings.Clear();
            // ToList comes first because disposing a group box removes it from the collection
            // being walked. Only group boxes are removed, so the license label and commands stay.
            foreach (GroupBox group in Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<GroupBox>()).ToList())
                group.Dispose();
            foreach (KeyValuePair<string, object> setting in AllSettings())
            {
                AppSetting appSetting = Read(setting.Key, setting.Value);
                // The indexer keeps the last AppSetting for a repeated name instead of throwing.
                m_Settings[setting.Key] = appSetting;
                string[] group = Group(setting.Key, setting.Value);
                Control page = Controls[group[0]];
                // Each group box is named after its group, so a later setting of the same group
                // finds it here; the Controls indexer gives null for a new group.
                GroupBox box = (GroupBox)page.Controls[group[1]];
                if (box == null)
                {
                    box = new GroupBox { Name = group[1], Text = group[1], AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    // Each box holds a single top-down panel, Controls[0] below, which stacks
                    // labels and inputs.
                    box.Controls.Add(new FlowLayoutPanel { Location = new System.Drawing.Point(6, 18), AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false });
                    page.Controls.Add(box);
                }
                Control input = setting.Value is bool
                    ? (Control)new CheckBox { Text = setting.Key, AutoSize = true, Checked = appSetting.Value == "1" || string.Equals(appSetting.Value, bool.TrueString, StringComparison.OrdinalIgnoreCase) }
                    : new TextBox { Text = appSetting.Value, Width = setting.Value is string ? 300 : 100 };
                // The input is named after the setting so Save can find it with Controls.Find; the
                // Tag keeps the default, whose type Save checks.
                input.Name = setting.Key;
                input.Tag = setting.Value;
                // A check box shows the setting name as its own text, so only text boxes get a
                // label.
                if (input is TextBox)
                    box.Controls[0].Controls.Add(new Label { Text = setting.Key, AutoSize = true });
                box.Controls[0].Controls.Add(input);
            }
        }

        /// <summary>
        /// Writes the changed settings of the current department and applies them to the program; a
        /// setting whose default is a number refuses other text, as the record form does, and
        /// nothing is written.
        /// </summary>
        private void Save()
        {
            // All integer settings are checked before anything is written. For example, "two" in
            // LabelCopies shows the warning, focuses that box and stops.
            TextBox wrong = m_Settings.Keys.Select(name => Controls.Find(name, true)[0]).OfType<TextBox>().FirstOrDefault(box => box.Tag is int && !int.TryParse(box.Text, out _));
            if (wrong != null)
            {
                MessageBox.Show(this, wrong.Name + ": \"" + wrong.Text + "\" is not a valid Int32.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                wrong.Focus();
                return;
            }
            foreach (KeyValuePair<string, AppSetting> setting in m_Settings)
            {
                Control input = Controls.Find(setting.Key, true)[0];
                // Check boxes are written as "True" or "False", so a stored "1" that stays checked
                // is rewritten as "True".
                string value = input is CheckBox ? ((CheckBox)input).Checked.ToString() : input.Text;
                // Settings whose text is unchanged are not written.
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
            // This runs whether or not the renewal window was shown, so the license text reflects
            // any change.
            LoadRegistrationInfo();
        }
    }
}
