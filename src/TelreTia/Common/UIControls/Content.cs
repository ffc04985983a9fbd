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
    /// A dockable window: shown in a DockManager as a document tab, docked at the bottom, or floating;
    /// shown otherwise it is a plain form. Floating, it is its own float window.
    /// </summary>
    public class Content : FloatWindow, IDockContent
    {
        private string m_TabText;
        private DockManager m_DockManager;
        private FormBorderStyle m_FloatBorderStyle;
        private bool m_Active;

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
            set
            {
                m_TabText = value;
                UpdateTab();
            }
        }

        public DockState VisibleState { get; private set; }

        public ContentStates AllowedStates { get; set; }

        /// <summary>
        /// True while the content is the selected document tab, or the active window when not a document.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                if (m_DockManager != null && VisibleState == DockState.Document)
                    return m_DockManager.IsSelected(this);
                if (VisibleState == DockState.DockBottom)
                    return m_DockManager.IsSelected(this) && ContainsFocus;
                return m_Active;
            }
        }

        /// <summary>
        /// The bounds of the window, placed where given; a content with bounds shown by Show(DockManager) floats there.
        /// </summary>
        public Rectangle BoundsEx
        {
            get { return Bounds; }
            set
            {
                HasBounds = true;
                StartPosition = FormStartPosition.Manual;
                Bounds = value;
            }
        }

        internal bool HasBounds { get; private set; }

        /// <summary>
        /// True: closing the content hides it, so that it can be shown again, instead of disposing it.
        /// </summary>
        public bool HideOnClose { get; set; }

        /// <summary>
        /// The docking window that hosts the content; its FloatWindow is the content while it floats.
        /// </summary>
        public ContentWindow ContentWindow
        {
            get { return new ContentWindow { FloatWindow = VisibleState == DockState.Float ? this : null }; }
        }

        /// <summary>
        /// Shows the content as a document, or floating when it has bounds or may not be a document.
        /// </summary>
        public void Show(DockManager dockManager)
        {
            bool document = !HasBounds && (AllowedStates & ContentStates.Document) != 0;
            Show(dockManager, document ? DockState.Document : DockState.Float);
        }

        public void Show(DockManager dockManager, DockState dockState)
        {
            if (m_DockManager == null)
                m_FloatBorderStyle = FormBorderStyle;
            else if (m_DockManager != dockManager)
                m_DockManager.Remove(this);
            else if (VisibleState == dockState && Visible)
            {
                Select(dockState);
                return;
            }
            else
                m_DockManager.Detach(this);

            m_DockManager = dockManager;
            VisibleState = dockState;
            if (dockState == DockState.Float)
            {
                FormBorderStyle = m_FloatBorderStyle;
                dockManager.ShowContent(this, dockState);
            }
            else
            {
                if (TopLevel)
                {
                    Hide();
                    Owner = null;
                    TopLevel = false;
                }
                FormBorderStyle = FormBorderStyle.None;
                dockManager.ShowContent(this, dockState);
            }
        }

        private void Select(DockState dockState)
        {
            if (dockState == DockState.Float)
                Activate();
            else
            {
                TabPage page = Parent as TabPage;
                if (page != null)
                    ((TabControl)page.Parent).SelectedTab = page;
            }
        }

        private void UpdateTab()
        {
            TabPage page = Parent as TabPage;
            if (page != null)
                page.Text = TabText;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateTab();
        }

        protected override void OnActivated(EventArgs e)
        {
            m_Active = true;
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            m_Active = false;
            base.OnDeactivate(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel || !HideOnClose || m_DockManager == null || e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
            m_DockManager.Remove(this);
            VisibleState = DockState.Unknown;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (m_DockManager != null)
                m_DockManager.Remove(this);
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
        private Size m_FixedWindowSize;
        private SizeF m_Scale = new SizeF(1, 1);

        public bool EnableFixedSize { get; set; }

        /// <summary>
        /// The size of the window in the units the content was designed in, scaled as its fonts
        /// scaled it; with EnableFixedSize the window takes that size and can't be resized.
        /// </summary>
        public Size FixedWindowSize
        {
            get { return m_FixedWindowSize; }
            set
            {
                m_FixedWindowSize = value;
                if (EnableFixedSize)
                    MinimumSize = MaximumSize = Size = Size.Round(new SizeF(value.Width * m_Scale.Width, value.Height * m_Scale.Height));
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            m_Scale = new SizeF(m_Scale.Width * factor.Width, m_Scale.Height * factor.Height);
            base.ScaleControl(factor, specified);
        }
    }
}
