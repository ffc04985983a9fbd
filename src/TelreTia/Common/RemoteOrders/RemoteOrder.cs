using System;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.RemoteOrders
{
    /// <summary>
    /// An order received from an external system, being weighed here (EDLibrary.CurrentRemoteOrder).
    /// </summary>
    public class RemoteOrder
    {
        /// <summary>
        /// Whether the weighing of the order may still be edited.
        /// </summary>
        public bool CanEditWeighing(Order order)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reports the finished weighing to the external system; false when it was not sent.
        /// </summary>
        public bool EndWeighing(Order order)
        {
            throw new NotImplementedException();
        }
    }
}
