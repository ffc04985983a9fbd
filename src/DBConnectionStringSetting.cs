/*
 * Wraps one database connection entry as a ConnectionStringSettings and a
 * SqlConnectionStringBuilder that hold the same connection string, and keeps the list of entries
 * in the application setting DBConnection. Each stored entry is a name, a colon, then the
 * encrypted connection string, and entries are joined with '|'. AllConnections parses that text
 * and UpdateConnectionSettings writes it back. Every static helper reloads the full list from
 * settings, changes that copy and saves the whole list again, so no list is cached between calls.
 * Equality compares the encrypted string forms, which is what the List lookups IndexOf, Contains
 * and Remove use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Data.SqlClient;
using TelreTia.Common.Cryptography;

namespace Weighing_System
{
    public class DBConnectionStringSetting
    {
        #region / Private Properties /

        /// <summary>
        /// Holds the name, provider and connection string text. ToString and ToEncryptedString read
        /// the connection string from here, so it must track the builder.
        /// </summary>
        private ConnectionStringSettings m_connStringSettings { get; set; }
        /// <summary>
        /// Parsed view of the same connection string, which the component properties such as
        /// DataSource and UserID read and write.
        /// </summary>
        private SqlConnectionStringBuilder m_connectionStringBuilder { get; set; }

        #endregion

        #region / Public Properties /

        public ConnectionStringSettings connectionStringSettings
        {
            get { return m_connStringSettings; }
        }

        public SqlConnectionStringBuilder connectionStringBuilder
        {
            get { return m_connectionStringBuilder; }
        }
 
        #endregion

        #region / Constructors /
        
        private void InitDefaultState()
        {
            m_connStringSettings = new ConnectionStringSettings();
            m_connectionStringBuilder = new SqlConnectionStringBuilder();
        }

        public DBConnectionStringSetting()
        {
            InitDefaultState();
        }

        public DBConnectionStringSetting(string RawString)
        {
            if (string.IsNullOrEmpty(RawString))
            { InitDefaultState(); }
            else
            {
                // Expects the stored form name:encrypted. With no colon the split yields one
                // piece, so the name and connection string both become null, and pieces past the
                // second are ignored. For "Main:XYZ" the name is Main and XYZ is decrypted to give
                // the connection string.
                string[] components = RawString.Split(':');

                string connName = (components.GetUpperBound(0) == 0) ? null : (components[0]);
                string connString = (components.GetUpperBound(0) == 0) ? null : (new Encryptor().Decrypt(components[1]));

                // Entries read from storage always get DefaultProvider, since the stored form
                // carries no provider.
                m_connStringSettings = new ConnectionStringSettings(connName, connString, DefaultProvider);
                m_connectionStringBuilder = new SqlConnectionStringBuilder(connString);
            }
        }

        public DBConnectionStringSetting(ConnectionStringSettings settings)
        {
            // Copies the caller's settings into a new object, so the setters here never change the
            // instance that was passed in.
            m_connStringSettings = new ConnectionStringSettings(settings.Name, settings.ConnectionString, settings.ProviderName);
            m_connectionStringBuilder = new SqlConnectionStringBuilder();
            // The builder is loaded only when there is text to parse; otherwise it stays empty.
            if (!string.IsNullOrEmpty(settings.ConnectionString))
                m_connectionStringBuilder.ConnectionString = settings.ConnectionString;
        }

        #endregion

        #region / ConnectionString Component Mappings /

        public string ConnectionString
        {
            get { return m_connectionStringBuilder.ConnectionString; }
            set
            {
                m_connStringSettings.ConnectionString = value;
                m_connectionStringBuilder.ConnectionString = value;
            }
        }

        public string Name
        {
            get { return m_connStringSettings.Name; }
            set { m_connStringSettings.Name = value; }
        }

        public string Provider
        {
            get { return m_connStringSettings.ProviderName; }
        }

        public string InitialCatalog
        {
            get { return m_connectionStringBuilder.InitialCatalog; }
            set
            {
                m_connectionStringBuilder.InitialCatalog = value;
                // The builder regenerates its text after each key change. This copies that text
                // into the settings object, so saving and comparing see the new value.
                SyncConnectionString();
            }
        }

        public string UserID
        {
            get { return m_connectionStringBuilder.UserID; }
            set
            {
                m_connectionStringBuilder.UserID = value;
                SyncConnectionString();
            }
        }

        public string Password
        {
            get { return m_connectionStringBuilder.Password; }
            set
            {
                m_connectionStringBuilder.Password = value;
                SyncConnectionString();
            }
        }

        public string DataSource
        {
            get { return m_connectionStringBuilder.DataSource; }
            set
            {
                m_connectionStringBuilder.DataSource = value;
                SyncConnectionString();
            }
        }

        public bool IntegratedSecurity
        {
            get
            {
                return m_connectionStringBuilder.IntegratedSecurity;
            }
            set
            {
                m_connectionStringBuilder.IntegratedSecurity = value;
                SyncConnectionString();
            }
        }

        /// <summary>
        /// Copies one way only, from builder to settings. The ConnectionString setter is the path
        /// that writes both.
        /// </summary>
        private void SyncConnectionString()
        { m_connStringSettings.ConnectionString = m_connectionStringBuilder.ConnectionString; }

        #endregion

        #region / Static Methods /

        /// <summary>
        /// Splits the stored setting on '|' and skips empty pieces, so an empty setting or a
        /// trailing '|' adds no entry. For example, "A:x|B:y" gives two entries, built as new
        /// objects on each call.
        /// </summary>
        public static List<DBConnectionStringSetting> AllConnections()
        {
            List<DBConnectionStringSetting> allConns = new List<DBConnectionStringSetting>();
            string[] storedConnStrings = Weighing_System.Properties.Settings.Default.DBConnection.Split('|');
            foreach (string rawConnString in storedConnStrings)
            { if (!string.IsNullOrEmpty(rawConnString)) allConns.Add(new DBConnectionStringSetting(rawConnString)); }
            return allConns;
        }

        public static DBConnectionStringSetting SettingNamed(string name)
        {
            // Matches the name exactly and case-sensitively. First throws
            // InvalidOperationException when no entry has that name.
            return AllConnections().First(x => x.Name.Equals(name));
        }

        public static DBConnectionStringSetting SettingAtIndex(int index)
        {
            // Returns null for a negative index or an empty list. An index at or past Count makes
            // ElementAt throw ArgumentOutOfRangeException.
            if (index < 0) return null;
            List<DBConnectionStringSetting> allStrings = AllConnections();
            if (allStrings.Count > 0)
            {
                return (allStrings.ElementAt(index));
            }
            return null;
        }

        public static int IndexOfSetting(DBConnectionStringSetting setting)
        {
            // IndexOf relies on Equals, so it matches by encrypted form rather than by reference,
            // and returns -1 when there is no match.
            return AllConnections().IndexOf(setting);
        }

        public static bool SettingExists(DBConnectionStringSetting newSetting)
        {
            List<DBConnectionStringSetting> allSettings = AllConnections();
            return allSettings.Contains(newSetting);
        }

        public static bool RemoveSetting(DBConnectionStringSetting setting)
        {
            List<DBConnectionStringSetting> settings = AllConnections();
            // Remove drops only the first equal entry. The list is saved even when nothing
            // matched.
            settings.Remove(setting);
            return UpdateConnectionSettings(settings);
        }

        public static bool UpdateSetting(string name, DBConnectionStringSetting newSetting)
        {
            // Finds the position by name, and the new entry replaces the old one in place, so the
            // stored order is kept.
            int i = IndexOfSetting(SettingNamed(name));
            if (i < 0) return false;
            List<DBConnectionStringSetting> settings = AllConnections();
            settings[i] = newSetting;
            return UpdateConnectionSettings(settings);
        }

        public static bool AddSetting(DBConnectionStringSetting newSetting)
        {
            List<DBConnectionStringSetting> settings = AllConnections();
            // Appends without looking for an equal entry; SettingExists is the separate check for
            // that.
            settings.Add(newSetting);
            return UpdateConnectionSettings(settings);
        }

        /// <summary>
        /// Writes each entry in encrypted form followed by '|', then trims the trailing separator,
        /// so entries A and B give "A:encA|B:encB". An empty list gives nothing to write, so the
        /// stored value stays as it was and false is returned.
        /// </summary>
        public static bool UpdateConnectionSettings(List<DBConnectionStringSetting> newSettings)
        {
            bool result = false;
            System.Text.StringBuilder bConnStr = new System.Text.StringBuilder();
            foreach (DBConnectionStringSetting setting in newSettings)
            { bConnStr.Append(setting.ToEncryptedString()); bConnStr.Append("|"); }
            if (bConnStr.Length > 0)
            {
                Weighing_System.Properties.Settings.Default.DBConnection = bConnStr.ToString().TrimEnd('|');
                // Saving a connection list also turns the UseWS setting off before the settings
                // are persisted.
                Weighing_System.Properties.Settings.Default.UseWS = false;
                Weighing_System.Properties.Settings.Default.Save();
                result = true;
            }
            return result;
        }

        #endregion

        #region / String Representation /

        public override string ToString()
        {
            return this.m_connStringSettings.Name + ":" + this.m_connStringSettings.ConnectionString;
        }

        public string ToEncryptedString()
        {
            // Produces the name:ciphertext shape that the string constructor splits on ':' and
            // decrypts.
            return this.m_connStringSettings.Name + ":" + new TelreTia.Common.Cryptography.Encryptor().Encrypt(this.m_connStringSettings.ConnectionString);
        }

        #endregion

        #region / Comparability /

        /// <summary>
        /// Two entries are equal when their encrypted forms match, which covers the name and
        /// connection string but not the provider.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            DBConnectionStringSetting objAsSetting = obj as DBConnectionStringSetting;
            if (objAsSetting == null) return false;
            else return (ToEncryptedString().Equals(objAsSetting.ToEncryptedString()));
        }

        public bool Equals(DBConnectionStringSetting comparisonSetting)
        {
            if (comparisonSetting == null) return false;
            else return (ToEncryptedString().Equals(comparisonSetting.ToEncryptedString()));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Provider name given to every entry built from a raw stored string.
        /// </summary>
        public static string DefaultProvider = "System.Data.SqlClient";
    }
}
