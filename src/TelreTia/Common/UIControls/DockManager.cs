/*
 * A panel that docks contents in three ways: as document tabs filling it, as tabs in a bottom
 * strip behind a splitter, or as floating windows owned by its form. ShowContent records each
 * content once and either floats it or adds it to a strip. The bottom strip and the splitter are
 * visible only while the bottom strip holds tabs. When a content is disposed, Content_Disposed
 * calls Remove, which drops it from Contents and takes its tab away through Detach. Each DockStrip
 * keeps a history of selected tabs, so closing the current tab goes back to the one selected
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TelreTia.Common.UIControls
{
    /// <summary>
    /// The main window's dock control: document tabs filling it, a lower tab panel behind a splitter
    /// for the contents docked at the bottom, and floating contents as windows owned by its form.
    /// </summary>
    public class DockManager : Panel
    {
        private readonly DockStrip m_Documents;
        private readonly DockStrip m_Bottom;
        private readonly Splitter m_Splitter;

        public DockManager()
        {
            Contents = new List<IDockContent>();
            AllowEndUserDocking = true;
            DefaultFloatWindowSize = new Size(300, 300);

            m_Documents = new DockStrip { Dock = DockStyle.Fill };
            m_Splitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
            m_Bottom = new DockStrip { Dock = DockStyle.Bottom, Height = 200, Visible = false };
            // The Fill strip is added first so that the later-added bottom strip docks at the
            // bottom edge, the splitter sits above it, and the documents fill the rest.
            Controls.Add(m_Documents);
            Controls.Add(m_Splitter);
            Controls.Add(m_Bottom);
        }

        public List<IDockContent> Contents { get; private set; }

        public bool AllowEndUserDocking { get; set; }

        public Size DefaultFloatWindowSize { get; set; }

        /// <summary>
        /// Closes every content.
        /// </summary>
        public void Clear()
        {
            // The loop runs over a copy because Remove, which runs on each disposal, takes entries
            // out of Contents.
            foreach (Content content in Contents.OfType<Content>().ToList())
                content.Close();
            // Entries that are not Content instances are not closed; they are only dropped from
            // the list here.
            Contents.Clear();
        }

        internal void ShowContent(Content content, DockState state)
        {
            // Registering a content only once also keeps the Disposed handler from being attached
            // twice.
            if (!Contents.Contains(content))
            {
                Contents.Add(content);
                content.Disposed += Content_Disposed;
            }

            if (state == DockState.Float)
            {
                // A floating content becomes a top-level window owned by the main form, so it
                // stays above that form.
                content.TopLevel = true;
                content.Owner = FindForm();
                // Size and position are set only while HasBounds is false. The window is centred
                // on the main form, for example at 100 + (1000 - 300) / 2 = 450 for a form at Left
                // 100 that is 1000 wide.
                if (!content.HasBounds)
                {
                    content.StartPosition = FormStartPosition.Manual;
                    content.Size = DefaultFloatWindowSize;
                    Form main = FindForm();
                    if (main != null)
                        content.Location = new Point(main.Left + (main.Width - content.Width) / 2, main.Top + (main.Height - content.Height) / 2);
                }
                content.Show();
                content.Activate();
            }
            else
            {
                // Every state other than Float and DockBottom goes to the document tabs.
                DockStrip strip = state == DockState.DockBottom ? m_Bottom : m_Documents;
                strip.Add(content);
                m_Bottom.Visible = m_Splitter.Visible = m_Bottom.Count > 0;
                content.Show();
            }
        }

        /// <summary>
        /// Takes the content out of the tab that holds it, if any.
        /// </summary>
        internal void Detach(Content content)
        {
            // Only a content inside a tab page has anything to detach. A floating content has no
            // such parent.
            TabPage page = content.Parent as TabPage;
            if (page == null)
                return;
            page.Controls.Remove(content);
            ((DockStrip)page.Parent.Parent).Remove(page);
            // The content is removed before the page is disposed, so disposing the page does not
            // also dispose the content.
            page.Dispose();
            m_Bottom.Visible = m_Splitter.Visible = m_Bottom.Count > 0;
        }

        internal void Remove(Content content)
        {
            // The handler is unhooked first, so a content that is removed directly is not
            // processed again when it is later disposed.
            content.Disposed -= Content_Disposed;
            Contents.Remove(content);
            // The tab is left in place when the manager itself is already disposed.
            if (!IsDisposed)
                Detach(content);
        }

        internal bool IsSelected(Content content)
        {
            TabPage page = content.Parent as TabPage;
            return page != null && page.Parent is TabControl && ((TabControl)page.Parent).SelectedTab == page;
        }

        private void Content_Disposed(object sender, EventArgs e)
        {
            Remove((Content)sender);
        }

        /// <summary>
        /// A tab strip holding contents, with a button that closes the selected one. Closing the
        /// selected tab selects the tab that was selected before it.
        /// </summary>
        private class DockStrip : Panel
        {
            private readonly TabControl m_Tabs;
            private readonly Label m_Close;
            /// <summary>
            /// The history of selected pages, with the most recent one last.
            /// </summary>
            private readonly List<TabPage> m_Selected = new List<TabPage>();

            public DockStrip()
            {
                m_Tabs = new TabControl { Dock = DockStyle.Fill };
                m_Tabs.MouseUp += Tabs_MouseUp;

                m_Close = new Label { Text = "X", Size = new Size(18, 18), BorderStyle = BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleCenter, Cursor = Cursors.Hand, Visible = false };
                m_Close.Click += delegate { CloseContent(SelectedContent); };

                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Close", null, delegate { CloseContent(SelectedContent); });
                m_Tabs.ContextMenuStrip = menu;

                Controls.Add(m_Tabs);
                Controls.Add(m_Close);
                // BringToFront draws the close label above the tab headers.
                m_Close.BringToFront();
                // The close button is hidden once the last tab is removed.
                m_Tabs.ControlRemoved += delegate { m_Close.Visible = Count > 0; };
                m_Tabs.SelectedIndexChanged += delegate
                {
                    // Removing the page and adding it again moves it to the end of the history.
                    // For example, selecting A, then B, then A gives [B, A].
                    m_Selected.Remove(m_Tabs.SelectedTab);
                    if (m_Tabs.SelectedTab != null)
                        m_Selected.Add(m_Tabs.SelectedTab);
                };
            }

            public int Count
            {
                get { return m_Tabs.TabPages.Count; }
            }

            public Content SelectedContent
            {
                // A strip with no selected tab gives null, and the close actions then do nothing.
                get { return m_Tabs.SelectedTab == null ? null : m_Tabs.SelectedTab.Controls.OfType<Content>().FirstOrDefault(); }
            }

            public void Add(Content content)
            {
                TabPage page = new TabPage(content.TabText);
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
                m_Tabs.TabPages.Add(page);
                // Selecting the new tab puts it at the end of the history.
                m_Tabs.SelectedTab = page;
                m_Close.Visible = true;
            }

            public void Remove(TabPage page)
            {
                m_Selected.Remove(page);
                // The previous tab is selected before the page goes. For example, with history [A,
                // C, B] and B selected, removing B selects C rather than a neighbouring tab.
                if (m_Tabs.SelectedTab == page && m_Selected.Count > 0)
                    m_Tabs.SelectedTab = m_Selected[m_Selected.Count - 1];
                m_Tabs.TabPages.Remove(page);
            }

            protected override void OnResize(EventArgs eventargs)
            {
                base.OnResize(eventargs);
                // The close label is kept at the top-right corner, 2 pixels from the edge.
                m_Close.Location = new Point(Width - m_Close.Width - 2, 0);
            }

            private static void CloseContent(Content content)
            {
                if (content != null)
                    content.Close();
            }

            private void Tabs_MouseUp(object sender, MouseEventArgs e)
            {
                for (int i = 0; i < m_Tabs.TabCount; i++)
                {
                    // Only the tab under the pointer reacts. A middle click closes it, and a right
                    // click selects it so the context menu's Close acts on that tab.
                    if (!m_Tabs.GetTabRect(i).Contains(e.Location))
                        continue;
                    if (e.Button == MouseButtons.Middle)
                        CloseContent(m_Tabs.TabPages[i].Controls.OfType<Content>().FirstOrDefault());
                    else if (e.Button == MouseButtons.Right)
                        m_Tabs.SelectedIndex = i;
                }
            }
        }
    }
}
