using System;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Editors
{
    /// <summary>
    /// The remote (external) order being weighed.
    /// </summary>
    public class RemoteOrderSession
    {
        public bool CanEditWeighing(Order order)
        {
            throw new NotImplementedException();
        }

        public bool EndWeighing(Order order)
        {
            throw new NotImplementedException();
        }
    }
}
