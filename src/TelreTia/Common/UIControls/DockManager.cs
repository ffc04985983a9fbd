using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// The main window's dock control; it holds the contents shown in it.
    /// </summary>
    public class DockManager : Panel
    {
        public DockManager()
        {
            Contents = new List<IDockContent>();
            AllowEndUserDocking = true;
            DefaultFloatWindowSize = new Size(300, 300);
        }

        public List<IDockContent> Contents { get; private set; }

        public bool AllowEndUserDocking { get; set; }

        public Size DefaultFloatWindowSize { get; set; }

        /// <summary>
        /// Closes every content.
        /// </summary>
        public void Clear()
        {
            foreach (Content content in Contents.OfType<Content>().ToList())
                content.Close();
            Contents.Clear();
        }
    }
}
