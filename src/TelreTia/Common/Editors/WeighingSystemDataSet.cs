using System.ComponentModel;
using System.Data;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The typed data set of the batch ticket print form.
    /// </summary>
    public class WeighingSystemDataSet : DataSet
    {
    }
}

namespace TelreTia.Common.Editors.WeighingSystemDataSetTableAdapters
{
    /// <summary>
    /// The Orders table adapter of WeighingSystemDataSet.
    /// </summary>
    public class OrdersTableAdapter : Component
    {
    }
}
