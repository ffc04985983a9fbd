/*
 * Saves connection settings and reads them back after a reload, checking lookup by name, the
 * password, the existence test and that the password never appears in the raw DBConnection text.
 * The assembly attribute runs every test class one at a time, which the tests rely on because they
 * share the static settings and the test database.
 */
using System.Collections.Generic;
using System.Configuration;
using Weighing_System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Weighing_System.Tests
{
    public class ConnectionSettingsTests
    {
        private static DBConnectionStringSetting Setting(string name, string database)
        {
            return new DBConnectionStringSetting(new ConnectionStringSettings(name,
                "SERVER=127.0.0.1,14330;UID=sa;PWD=secret;Initial Catalog=" + database, DBConnectionStringSetting.DefaultProvider));
        }

        [Fact]
        public void SavedConnectionsAreReadBackByName()
        {
            // UpdateConnectionSettings reports success as true and replaces whatever connections
            // were saved before.
            Assert.True(DBConnectionStringSetting.UpdateConnectionSettings(new List<DBConnectionStringSetting> { Setting("Scale", "ScaleA"), Setting("Office", "ScaleB") }));
            // Reload drops the in-memory values, so the assertions below read what was actually
            // stored.
            Properties.Settings.Default.Reload();

            Assert.Equal(2, DBConnectionStringSetting.AllConnections().Count);
            Assert.Equal("ScaleB", DBConnectionStringSetting.SettingNamed("Office").InitialCatalog);
            Assert.Equal("secret", DBConnectionStringSetting.SettingNamed("Scale").Password);
            Assert.True(DBConnectionStringSetting.SettingExists(Setting("Scale", "ScaleA")));
            // The password is still readable through SettingNamed yet absent from the raw setting
            // text.
            Assert.DoesNotContain("secret", Properties.Settings.Default.DBConnection);
        }
    }
}
