/*
 * Maps one row of the AppSettings table onto typed properties, each bound to the column of the
 * same name through the base class. DBAccess.GetAppSetting either reads a matching row into it, or
 * fills Name, Value and scope itself so that a later Write() stores it.
 */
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

        /// <summary>Sets the scope columns; null leaves a column unscoped (NULL).</summary>
        internal void SetScope(object companyID, object departmentID, object userID, object computerName)
        {
            // A null leaves the column NULL, which is the value GetAppSetting's IS NULL lookup
            // matches for an absent scope.
            SetValue("CompanyID", companyID);
            SetValue("DepartmentID", departmentID);
            SetValue("UserID", userID);
            SetValue("ComputerName", computerName);
        }
    }
}
