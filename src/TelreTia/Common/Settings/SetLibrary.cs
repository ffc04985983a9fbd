using System;
using TelreTia.Common.BusinessObjects;

namespace TelreTia.Common.Settings
{
    /// <summary>Settings of the current department and user.</summary>
    public static class SetLibrary
    {
        /// <summary>The setting for the current department.</summary>
        public static AppSetting GetAppSetting(AppSettingsItems item)
        {
            throw new NotImplementedException();
        }

        /// <summary>Sets the current thread's culture from the language setting.</summary>
        public static void InitializeCultureInfo()
        {
            throw new NotImplementedException();
        }
    }
}
