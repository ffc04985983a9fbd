using System;
using System.Drawing;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// A window that the dock manager holds.
    /// </summary>
    public interface IDockContent
    {
    }

    /// <summary>
    /// A dockable window. For now Show(DockManager) shows it as a top-level window owned by the dock manager's form.
    /// </summary>
    public class Content : Form, IDockContent
    {
        private string m_TabText;
        private DockManager m_DockManager;

        public Content()
        {
            AllowedStates = ContentStates.Float | ContentStates.Document | ContentStates.DockBottom | ContentStates.Hide;
        }

        /// <summary>
        /// The caption of the content's tab; the window text when not set.
        /// </summary>
        public string TabText
        {
            get { return m_TabText ?? Text; }
            set { m_TabText = value; }
        }

        public DockState VisibleState { get; private set; }

        public ContentStates AllowedStates { get; set; }

        /// <summary>
        /// True while the content is the active window.
        /// </summary>
        public bool IsActivated { get; private set; }

        /// <summary>
        /// The bounds of the window, placed where given.
        /// </summary>
        public Rectangle BoundsEx
        {
            get { return Bounds; }
            set
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = value;
            }
        }

        /// <summary>
        /// The docking window that hosts the content.
        /// </summary>
        public ContentWindow ContentWindow
        {
            get { throw new NotImplementedException(); }
        }

        public void Show(DockManager dockManager)
        {
            Show(dockManager, DockState.Document);
        }

        public void Show(DockManager dockManager, DockState dockState)
        {
            m_DockManager = dockManager;
            if (!dockManager.Contents.Contains(this))
                dockManager.Contents.Add(this);

            VisibleState = dockState;
            TopLevel = true;
            Owner = dockManager.FindForm();
            Show();
        }

        protected override void OnActivated(EventArgs e)
        {
            IsActivated = true;
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            IsActivated = false;
            base.OnDeactivate(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_DockManager != null)
                m_DockManager.Contents.Remove(this);
            VisibleState = DockState.Unknown;
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The docking window of a content.
    /// </summary>
    public class ContentWindow
    {
        public FloatWindow FloatWindow { get; internal set; }
    }

    /// <summary>
    /// The window of a floating content.
    /// </summary>
    public class FloatWindow : Form
    {
        public bool EnableFixedSize { get; set; }

        public Size FixedWindowSize { get; set; }
    }
}
