using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>One application setting (table AppSettings), read through DBAccess.GetAppSetting.</summary>
    public class AppSetting : PersistentObject
    {
        public AppSetting()
            : base("AppSettings")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public string Value
        {
            get { return GetString("Value"); }
            set { SetValue("Value", value); }
        }

        public DateTime RecordEdited
        {
            get { return GetDate("RecordEdited"); }
            set { SetValue("RecordEdited", value); }
        }
    }
}
