using System;
using System.Collections.Generic;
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

        public bool HasDirtyObjects
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The editor of the active order window, or null.
        /// </summary>
        public MainOrderEditor GetActiveOrderEditor
        {
            get { throw new NotImplementedException(); }
        }

        public void AddNewOrder()
        {
            throw new NotImplementedException();
        }

        public void AddNewOrder(Order order)
        {
            throw new NotImplementedException();
        }

        public void SaveAll()
        {
            throw new NotImplementedException();
        }

        public void CloseAll()
        {
            throw new NotImplementedException();
        }
    }
}
