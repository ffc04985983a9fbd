using System.ComponentModel;

namespace TelreTia.Common.Editors.WeighingSystemDataSetTableAdapters
{
    /// <summary>
    /// The Orders table adapter of WeighingSystemDataSet.
    /// </summary>
    public class OrdersTableAdapter : Component
    {
    }
}
