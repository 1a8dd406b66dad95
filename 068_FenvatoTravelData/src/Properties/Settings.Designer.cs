namespace Fenvato.TravelData.Properties {
    using System.Configuration;
    
    
    [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public override void Upgrade() {
            base.Upgrade();
        }
        
        public override void Save() {
            base.Save();
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("elsavanWebServices")]
        public string activeCommunicationMethod {
            get {
                return ((string)(this["activeCommunicationMethod"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UsePerformanceCounters {
            get {
                return ((bool)(this["UsePerformanceCounters"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public string ZTokenTimeOut {
            get {
                return ((string)(this["ZTokenTimeOut"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1JClientId")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string GarrinoClientId {
            get {
                return ((string)(this["GarrinoClientId"]));
            }
            set {
                this["GarrinoClientId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BSIXXXXXXXX/GS")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string GarrinoBsiaSignOn {
            get {
                return ((string)(this["GarrinoBsiaSignOn"]));
            }
            set {
                this["GarrinoBsiaSignOn"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1JClientId")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string GarrinoClientId1 {
            get {
                return ((string)(this["GarrinoClientId1"]));
            }
            set {
                this["GarrinoClientId1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("BSIXXXXXXXX/GS")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public string GarrinoBsiaSignOn1 {
            get {
                return ((string)(this["GarrinoBsiaSignOn1"]));
            }
            set {
                this["GarrinoBsiaSignOn1"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("https://emea.webservices.example/B2BGateway/service/XMLSelect")]
        public string Fenvato_TravelData_GwsContextSharing_XmlSelect {
            get {
                return ((string)(this["Fenvato_TravelData_GwsContextSharing_XmlSelect"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExcludeAdIndicator {
            get {
                return ((bool)(this["ExcludeAdIndicator"]));
            }
        }
    }
}
