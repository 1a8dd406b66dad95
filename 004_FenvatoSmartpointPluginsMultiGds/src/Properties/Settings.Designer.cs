// Settings of the multi GDS connection settings plug-in, in the form the settings designer writes:
// whether the plug-in's handlers work, the keep-alive interval of the signed-on sessions (seconds)
// and the agent type found at the first sign-on.
namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties {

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
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsEnabled {
            get {
                return ((bool)(this["IsEnabled"]));
            }
            set {
                this["IsEnabled"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int KeepAliveInterval {
            get {
                return ((int)(this["KeepAliveInterval"]));
            }
            set {
                this["KeepAliveInterval"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.SettingsProviderAttribute(typeof(global::Fenvato.TravelData.IndividualConfigFileSettingsProvider))]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string TypeOfAgent {
            get {
                return ((string)(this["TypeOfAgent"]));
            }
            set {
                this["TypeOfAgent"] = value;
            }
        }
    }
}
