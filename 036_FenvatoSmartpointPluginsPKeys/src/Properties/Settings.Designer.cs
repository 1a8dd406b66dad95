// Settings of the PKeys plug-in, in the form the settings designer writes: the PKeys file the
// agent chose, one for the Garrino host and one for every other host (empty: the per-user default).
namespace Fenvato.Smartpoint.Plugins.PKeys.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PKeysFilePath {
            get {
                return ((string)(this["PKeysFilePath"]));
            }
            set {
                this["PKeysFilePath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PKeysFilePath1J {
            get {
                return ((string)(this["PKeysFilePath1J"]));
            }
            set {
                this["PKeysFilePath1J"] = value;
            }
        }
    }
}
