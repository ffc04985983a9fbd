using System.Windows.Forms;

namespace Weighing_System
{
    /// <summary>
    /// Tells that a newer version is available; Yes starts the update.
    /// </summary>
    public partial class NewVersion : Form
    {
        public string LatestVersion { get; private set; }

        public NewVersion(string latestVersion)
        {
            LatestVersion = latestVersion;
            Text = "New Version";
        }
    }
}
