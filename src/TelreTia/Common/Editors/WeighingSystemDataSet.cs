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
