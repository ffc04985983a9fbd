using System;
using System.Windows.Forms;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// First-run setup of a new database: asks for the administrator's name and password.
    /// </summary>
    public class QuickSetup : Form
    {
        public QuickSetup()
        {
            throw new NotImplementedException();
        }

        public string UserName { get; private set; }

        public string Password { get; private set; }
    }
}
