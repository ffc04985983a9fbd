using System;
using System.Windows.Forms;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.UIControls;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// One open order: its editor control and the window that holds it.
    /// </summary>
    public class MainOrderEditor
    {
        public OrderEditorControl EditorControl { get; internal set; }

        public Order EditedOrder { get; internal set; }

        public OrderEditorForm ContentEditor { get; internal set; }
    }

    /// <summary>
    /// The control that edits an order (weighing ticket).
    /// </summary>
    public class OrderEditorControl : UserControl
    {
        public object EditedObject { get; internal set; }

        public void RefreshObjectOnNewDepartment()
        {
            throw new NotImplementedException();
        }

        public void SaveObject()
        {
            throw new NotImplementedException();
        }

        public void CloseOrder()
        {
            throw new NotImplementedException();
        }

        public void UnCloseOrder()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The window of one order editor.
    /// </summary>
    public class OrderEditorForm : Content
    {
    }

    /// <summary>
    /// The window that lists the open order editors.
    /// </summary>
    public class OrderEditorDockForm : Content
    {
        public OrderEditorDockForm()
        {
            throw new NotImplementedException();
        }
    }
}
