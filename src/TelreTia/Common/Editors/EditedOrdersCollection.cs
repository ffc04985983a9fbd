using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The order editors that are open, and the events of the active one.
    /// </summary>
    public class EditedOrdersCollection
    {
        private readonly List<MainOrderEditor> m_Editors = new List<MainOrderEditor>();

        /// <summary>
        /// Raised with the active order as sender.
        /// </summary>
        public event EventHandler ActiveOrderChanged;

        /// <summary>
        /// Raised with the finished order as sender.
        /// </summary>
        public event EventHandler ActiveOrderFinished;

        /// <summary>
        /// Raised with the request text "name|target|...|..." as sender.
        /// </summary>
        public event EventHandler ActiveOrderPictureRequest;

        /// <summary>
        /// Raised with the order whose pictures are to be saved as sender.
        /// </summary>
        public event EventHandler ActiveOrderPictureRequestSave;

        public event MessageEventHandler ShowMessage;

        public int Count
        {
            get { return m_Editors.Count; }
        }

        public MainOrderEditor this[int index]
        {
            get { return m_Editors[index]; }
        }

        /// <summary>The place of the order's editor among the open ones; -1 when none edits it.</summary>
        internal int IndexOf(Order order)
        {
            return m_Editors.FindIndex(editor => editor.EditedOrder == order);
        }

        /// <summary>
        /// True when an open order has unsaved changes; false when no order is open.
        /// </summary>
        public bool HasDirtyObjects
        {
            get
            {
                return m_Editors.Any(editor => editor.EditorControl.IsDirty);
            }
        }

        /// <summary>
        /// The editor of the active order window, or null.
        /// </summary>
        public MainOrderEditor GetActiveOrderEditor
        {
            get { return m_Editors.FirstOrDefault(editor => editor.ContentEditor != null && editor.ContentEditor.IsActivated); }
        }

        /// <summary>Opens a new order of the current department.</summary>
        public void AddNewOrder()
        {
            AddNewOrder(new Order());
        }

        /// <summary>
        /// Opens the order in an editor window of the main dock manager, or brings forward the
        /// window already editing it. A new order gets the current department and its next running
        /// number, after those of the new orders open.
        /// </summary>
        public void AddNewOrder(Order order)
        {
            MainOrderEditor editor = m_Editors.FirstOrDefault(e => !order.IsNew && e.EditedOrder.ID == order.ID);
            if (editor == null)
            {
                if (order.IsNew)
                {
                    order.Status = OrderStatuses.New;
                    order["UserID"].Value = EDLibrary.CurrentUser == null ? null : (object)EDLibrary.CurrentUser.ID;
                    order.Department = BOLibrary.CurrentDepartment;
                    order.DepRunningNo = Math.Max(Order.NextRunningNo(order.Department),
                        m_Editors.Where(e => e.EditedOrder.IsNew).Select(e => e.EditedOrder.DepRunningNo + 1).DefaultIfEmpty().Max());
                }
                editor = new MainOrderEditor { EditedOrder = order };
                editor.EditorControl = new OrderEditorControl(this, order) { Dock = DockStyle.Fill };
                editor.ContentEditor = new OrderEditorForm(editor);
                editor.ContentEditor.Disposed += delegate { m_Editors.Remove(editor); };
                m_Editors.Add(editor);
            }
            editor.ContentEditor.Show(EDLibrary.MainDockManager);
            OnActiveOrderChanged(order);
        }

        /// <summary>
        /// Saves every open order; nothing to do when none is open.
        /// </summary>
        public void SaveAll()
        {
            foreach (MainOrderEditor editor in m_Editors.ToList())
            {
                editor.EditorControl.SaveObject();
                if (editor.EditedOrder.Status == OrderStatuses.Finished)
                    editor.EditorControl.CloseOrder();
            }
        }

        /// <summary>
        /// Closes every open order; nothing to do when none is open.
        /// </summary>
        public void CloseAll()
        {
            foreach (MainOrderEditor editor in m_Editors.ToList())
                editor.ContentEditor.Close();
        }

        internal void OnActiveOrderChanged(Order order)
        {
            if (ActiveOrderChanged != null)
                ActiveOrderChanged(order, EventArgs.Empty);
        }

        internal void OnActiveOrderFinished(Order order)
        {
            if (ActiveOrderFinished != null)
                ActiveOrderFinished(order, EventArgs.Empty);
        }

        internal void OnShowMessage(string message, int displayMiliseconds)
        {
            if (ShowMessage != null)
                ShowMessage(this, new MessageEventArgs(message, displayMiliseconds));
        }

        internal void OnActiveOrderPictureRequest(string request)
        {
            if (ActiveOrderPictureRequest != null)
                ActiveOrderPictureRequest(request, EventArgs.Empty);
        }

        internal void OnActiveOrderPictureRequestSave(Order order)
        {
            if (ActiveOrderPictureRequestSave != null)
                ActiveOrderPictureRequestSave(order, EventArgs.Empty);
        }
    }
}
