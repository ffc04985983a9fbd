/*
 * Maps rows of the Users and Profiles tables to typed properties: each constructor hands its table
 * name to PersistentObject, and each property reads or writes one column by name through the base
 * class's GetString, GetBool, GetObject and SetValue. A user reaches its profile through
 * ProfileID, and EDLibrary.GetPermission checks that profile's IsAdministrator before reading any
 * permission row.
 */
using System;

namespace TelreTia.Common.BusinessObjects
{
    /// <summary>A user of the program (table Users).</summary>
    public class User : PersistentObject
    {
        public User()
            : base("Users")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        public string Password
        {
            // Login.FindUserID compares this column's text exactly with the typed password, so the
            // value written here is the one the user must type.
            get { return GetString("Password"); }
            set { SetValue("Password", value); }
        }

        public Profile Profile
        {
            // The profile is held in the ProfileID column, not in a column named after the
            // property.
            get { return GetObject<Profile>("ProfileID"); }
            set { SetValue("ProfileID", value); }
        }

        public bool AllowUserToFinishTickets
        {
            get { return GetBool("AllowUserToFinishTickets"); }
            set { SetValue("AllowUserToFinishTickets", value); }
        }

        public bool AllowUserToReprintChecks
        {
            get { return GetBool("AllowUserToReprintChecks"); }
            set { SetValue("AllowUserToReprintChecks", value); }
        }
    }

    /// <summary>A user group with its permissions (table Profiles).</summary>
    public class Profile : PersistentObject
    {
        public Profile()
            : base("Profiles")
        {
        }

        public string Name
        {
            get { return GetString("Name"); }
            set { SetValue("Name", value); }
        }

        /// <summary>True when the profile's users have full control of every editor.</summary>
        public bool IsAdministrator
        {
            get { return GetBool("IsAdministrator"); }
            set { SetValue("IsAdministrator", value); }
        }
    }
}
