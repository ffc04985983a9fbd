using System;

namespace TelreTia.Common.iW8Sync
{
    /// <summary>
    /// Synchronisation of this installation's data with the iW8 cloud service.
    /// </summary>
    public static class iW8
    {
        public static void Sync()
        {
            throw new NotImplementedException();
        }
    }
}
