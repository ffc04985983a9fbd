using System;
using System.Configuration;
using System.Linq;
using TelreTia.Common.BusinessObjects;
using TelreTia.Common.Cryptography;
using TelreTia.Common.Editors;
using TelreTia.Common.UIControls;

namespace Weighing_System
{
    /// <summary>
    /// Application-wide state and helpers of the weighing program.
    /// </summary>
    public static class AppLibrary
    {
        /// <summary>
        /// Path of DBStructure.xsd, or null when the file is absent.
        /// </summary>
        public static string DatabaseStructureFile { get; set; }

        public static string ReportsURL { get; set; } = string.Empty;

        public static DockManager MainDockManager
        {
            get { return EDLibrary.MainDockManager; }
        }

        public static Company CurrentCompany
        {
            get { return BOLibrary.CurrentCompany; }
            set { BOLibrary.CurrentCompany = value; }
        }

        public static Department CurrentDepartment
        {
            get { return BOLibrary.CurrentDepartment; }
            set { BOLibrary.CurrentDepartment = value; }
        }

        /// <summary>
        /// The service's connection strings, decrypted, as a settings collection.
        /// </summary>
        public static ConnectionStringSettingsCollection ConvertToConnectionStringSettingsCollection(Connectivity.SerializableConnectionString[] connectionStrings)
        {
            ConnectionStringSettingsCollection collection = new ConnectionStringSettingsCollection();
            Encryptor encryptor = new Encryptor();
            foreach (Connectivity.SerializableConnectionString cs in connectionStrings)
                collection.Add(new ConnectionStringSettings(cs.Name, encryptor.Decrypt(cs.ConnectionString), cs.ProviderName));
            return collection;
        }

        /// <summary>
        /// Opens the editor's list as a document in the main window, or brings forward the one already open.
        /// </summary>
        public static void ShowSelector(Editors editor)
        {
            Content content = MainDockManager.Contents.OfType<Content>().FirstOrDefault(c => c.Controls.OfType<SelectorControl>().Any(s => s.Editor == editor));
            (content ?? Selector.ObjectSelector(editor, null, true)).Show(MainDockManager, DockState.Document);
        }

        public static void SetApplicationSettings()
        {
            throw new NotImplementedException();
        }

        public static void SetApplicationSecurity()
        {
            throw new NotImplementedException();
        }
    }
}
