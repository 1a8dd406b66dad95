namespace Fenvato.Smartpoint.Enterprise.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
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
        
        /// <summary>
        /// Gets or sets a value that determines whether Graceful RORS are
        /// enabled or disabled.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public bool RORSEnabled {
            get {
                return ((bool)(this["RORSEnabled"]));
            }
            set {
                this["RORSEnabled"] = ((bool)(value));
            }
        }
        /// <summary>
        /// Gets or sets a value that overrides the License Key from the licensing server.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OverridedLicenseKey {
            get {
                return ((string)(this["OverridedLicenseKey"]));
            }
            set {
                this["OverridedLicenseKey"] = ((string)(value));
            }
        }
        /// <summary>
        /// Gets or sets a value that overrides the Environment Id from the licensing server.
        /// </summary>
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.Smartpoint.Common.IndividualConfigFileSettingsProvider))]        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsManageability(global::System.Configuration.SettingsManageability.Roaming)]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public string OverridedEnvironmentId {
            get {
                return ((string)(this["OverridedEnvironmentId"]));
            }
            set {
                this["OverridedEnvironmentId"] = ((string)(value));
            }
        }
    }
}
