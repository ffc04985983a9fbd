using System;
using System.Collections.Generic;
using System.Linq;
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

        /// <summary>
        /// True when an open order has unsaved changes; false when no order is open.
        /// </summary>
        public bool HasDirtyObjects
        {
            get
            {
                if (m_Editors.Count == 0)
                    return false;
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The editor of the active order window, or null.
        /// </summary>
        public MainOrderEditor GetActiveOrderEditor
        {
            get { return m_Editors.FirstOrDefault(editor => editor.ContentEditor != null && editor.ContentEditor.IsActivated); }
        }

        public void AddNewOrder()
        {
            throw new NotImplementedException();
        }

        public void AddNewOrder(Order order)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves every open order; nothing to do when none is open.
        /// </summary>
        public void SaveAll()
        {
            if (m_Editors.Count == 0)
                return;
            throw new NotImplementedException();
        }

        /// <summary>
        /// Closes every open order; nothing to do when none is open.
        /// </summary>
        public void CloseAll()
        {
            if (m_Editors.Count == 0)
                return;
            throw new NotImplementedException();
        }
    }
}
