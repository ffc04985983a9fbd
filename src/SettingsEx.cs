using System;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// The settings window: general setup, licence, devices and the other setting pages.
    /// </summary>
    public partial class SettingsEx : Content
    {
        private MainForm m_MainForm;

        public SettingsEx(MainForm mainForm)
        {
            m_MainForm = mainForm;
            Text = TabText = "Settings";
        }

        /// <summary>
        /// Selects the settings page of the given tool-strip button, e.g. "tsbLicense", "tsbDevices".
        /// </summary>
        public void ChangeSelectedTSDefault(string toolStripItemName)
        {
            throw new NotImplementedException();
        }

        public void LoadRegistrationInfo()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reloads the settings after a change of company or department.
        /// </summary>
        public void Reset()
        {
            throw new NotImplementedException();
        }
    }
}
