namespace Weighing_System.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DBConnection {
            get { return ((string)(this["DBConnection"])); }
            set { this["DBConnection"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseWS {
            get { return ((bool)(this["UseWS"])); }
            set { this["UseWS"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WSConnection {
            get { return ((string)(this["WSConnection"])); }
            set { this["WSConnection"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8733/Connectivity.asmx")]
        public string WSConnectivity {
            get { return ((string)(this["WSConnectivity"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8733/Help/")]
        public string HelpURL {
            get { return ((string)(this["HelpURL"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8733/Updates")]
        public string WSUpdates {
            get { return ((string)(this["WSUpdates"])); }
        }
    }
}
