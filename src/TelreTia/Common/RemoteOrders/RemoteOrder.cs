using System;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Editors;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// The export of finished weighings to the external orders (table ExternalOrders, one row a
    /// weighing, Registers › External orders), for departments whose ExportType is not None
    /// (EDLibrary.CurrentRemoteOrder).
    /// </summary>
    public class RemoteOrder
    {
        /// <summary>
        /// Whether the weighing may still be edited: not once it is among the external orders.
        /// </summary>
        public bool CanEditWeighing(Order order)
        {
            return order == null || order.IsNew || EDLibrary.ReadTable("SELECT ID FROM ExternalOrders WHERE OrderID = @OrderID AND RecordDeleted = 0", "@OrderID", order.ID).Rows.Count == 0;
        }

        /// <summary>
        /// Exports the finished weighing to the external orders under its ticket number; false when
        /// it is not finished or was exported already.
        /// </summary>
        public bool EndWeighing(Order order)
        {
            if (order == null || order.Status != OrderStatuses.Finished || !CanEditWeighing(order))
                return false;
            TableRow row = new TableRow("ExternalOrders");
            row["OrderID"].Value = order.ID;
            row["RefNo"].Value = order.DepRunningNo;
            row["Name"].Value = order.VehicleRegNo;
            row.Write();
            return true;
        }
    }
}
