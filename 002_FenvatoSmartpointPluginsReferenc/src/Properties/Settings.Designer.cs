using System.CodeDom.Compiler;
namespace Fenvato.Smartpoint.Plugins.ReferenceDataUpdater.Properties
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.0.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://updates.example/downloads/RefData/Smartpoint/TravelData.s" +
            "df")]
        public string urlSource {
            get {
                return ((string)(this["urlSource"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("14400")]
        public int DelayToRetry {
            get {
                return ((int)(this["DelayToRetry"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3600")]
        public int RefDataUpdatesRequestFrequency {
            get {
                return ((int)(this["RefDataUpdatesRequestFrequency"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3600")]
        public int InitialMaximumDelayTime {
            get {
                return ((int)(this["InitialMaximumDelayTime"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("14400")]
        public int RefDataUpdatesRequestFrequencyInitial {
            get {
                return ((int)(this["RefDataUpdatesRequestFrequencyInitial"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("21600")]
        public int RefDataUpdatesRequestFrequencyFinal {
            get {
                return ((int)(this["RefDataUpdatesRequestFrequencyFinal"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsManageabilityAttribute(global::System.Configuration.SettingsManageability.Roaming)]
        public bool UpdateRefData {
            get {
                return ((bool)(this["UpdateRefData"]));
            }
            set {
                this["UpdateRefData"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://updates.example/downloads/RefData/Smartpoint/TravelDataCheck" +
            "sum.checksum")]
        public string checksumUrl {
            get {
                return ((string)(this["checksumUrl"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool applyChecksumValidation {
            get {
                return ((bool)(this["applyChecksumValidation"]));
            }
            set {
                this["applyChecksumValidation"] = value;
            }
        }
        
        public override void Upgrade() {
            base.Upgrade();
        }
        
        public override void Save() {
            base.Save();
        }
    }
}
